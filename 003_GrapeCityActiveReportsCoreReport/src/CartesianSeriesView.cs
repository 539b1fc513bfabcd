/*
 * A series view whose point views depend on the axis mode.
 */
using System;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  class CartesianSeriesView : CartesianSeriesView2<ICartesianGroupView, ISymbolPointView>, ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
  {
    public CartesianSeriesView(ICartesianGroupView groupView, ICartesianSeriesDataModel series) : base(groupView, series)
    {
    }

    #region override

    /// <summary>
    /// A Cartesian mode gives BarSeriesPoint, a Radial mode gives PieSectorPoint, and any other
    /// mode gives DataLabelPointView. Each new point receives the series' current count of point
    /// views, so the first point gets 0, the next 1, and so on.
    /// </summary>
    protected override ISymbolPointView CreatePointView(ICartesianSeriesView seriesView, ICartesianPointDataModel seriesPoint)
    {
      AxisMode axisMode = GetAxisMode();
      if (axisMode == AxisMode.Cartesian)
      {
        return new BarSeriesPoint(seriesView, seriesPoint, seriesView._getCartesianPointViews().Count, null);
      }
      if (axisMode == AxisMode.Radial)
      {
        return new PieSectorPoint(seriesView, seriesPoint, seriesView._getCartesianPointViews().Count, null);
      }
      return new DataLabelPointView(seriesView, seriesPoint, seriesView._getCartesianPointViews().Count, null);
    }

    #endregion
  }
}
