/*
 * Carries state for one point inside event arguments that are indexed and cancelable: two flags
 * marking the point as first or last, and the point's position. Nothing here computes these
 * values. They are plain read-write properties with no checks and hold whatever a caller last
 * assigned.
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Data.Expressions;
using GrapeCity.ActiveReports.Core.Data.Expressions.Parser;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Internal.ReportItem;
using GrapeCity.ActiveReports.Core.Internal.Rendering;
using GrapeCity.ActiveReports.Core.Internal.Rendering.Capabilities;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rendering.GdiPlus;
using System.Runtime.CompilerServices;
using GrapeCity.ActiveReports.Core.ReportItems;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartSeriesState : CancelableIndexArgs, IPointFlags, IEventState
  {
    private bool isFirstPoint;

    private bool isLastPoint;

    public bool IsFirstPoint
    {
      get
      {
        return this.isFirstPoint;
      }
      set
      {
        this.isFirstPoint = value;
      }
    }

    public bool IsLastPoint
    {
      get
      {
        return this.isLastPoint;
      }
      set
      {
        this.isLastPoint = value;
      }
    }

    private IPosition point;

    public IPosition Point
    {
      get
      {
        return this.point;
      }
      set
      {
        this.point = value;
      }
    }

    /// <summary>
    /// A new instance starts with both flags false and no position, so it reports neither first nor
    /// last until a caller sets them.
    /// </summary>
    public ChartSeriesState()
      : base()
    {
      this.IsFirstPoint = false;
      this.IsLastPoint = false;
      this.Point = null;
    }
  }
}
