/*
 * Shared collection of view layout builders registered under the plugin type
 * "PointViewLayoutBuilder".
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Data.Expressions;
using GrapeCity.ActiveReports.Core.Data.Expressions.Parser;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Internal.ReportItem;
using GrapeCity.ActiveReports.Core.Internal.Rendering;
using GrapeCity.ActiveReports.Core.Internal.Rendering.Capabilities;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Data;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PointViewLayoutRegistry : ViewLayoutCollection
  {
    public PointViewLayoutRegistry(List<IViewLayoutBuilder> items, string pluginType)
      : base(items, pluginType)
    {
    }

    private static PointViewLayoutRegistry instance;

    /// <summary>
    /// Lazily creates the single instance under a lock on the type. It holds RectangleBarLayout
    /// followed by PointViewLayoutBuilder, so rectangle bars and bar views with polygonal or radial
    /// axes each have a built-in builder that accepts them. Later calls return the same instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static PointViewLayoutRegistry _defaultBuildInPointViewLayoutBuilders()
    {

#pragma warning disable 420, 252, 618
      if (instance == null)
#pragma warning restore 420, 252, 618
      {
        instance = new PointViewLayoutRegistry(new List<IViewLayoutBuilder>() { new RectangleBarLayout(), new PointViewLayoutBuilder() }, "PointViewLayoutBuilder");
      }

      return instance;
    }
  }
}
