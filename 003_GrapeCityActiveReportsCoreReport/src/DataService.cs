/*
 * Two trendline views supply trendline data the same way: one built on CurveFitItemView with an
 * indicator, the other on TrendlineOverlay2 with model parameters and a forecast option. Each
 * looks up the cartesian plot view through its overlay and passes it, with the slice, to
 * TrendlinePointExtractor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class CartesianTrendlineDataView : CurveFitItemView
  {
    public CartesianTrendlineDataView(ITrendlineOverlay overlayView, GroupView groupView, SeriesSlice trendline, IndicatorBase indicator)
      : base(overlayView, groupView, trendline, indicator)
    {
    }

    protected override ITrendlineData ExtractTrendlineData(SeriesSlice trendline)
    {
      var plot = _cartesianTrendlineOverlayView()._getCartesianPlotView();
      // The slice's own value field picks which stock value becomes Y, and null comes back when
      // the slice has no points.
      return TrendlinePointExtractor.extract(plot, trendline, trendline._valueField());
    }
  }

  internal class TrendlineDataView : TrendlineOverlay2
  {
    public TrendlineDataView(ITrendlineOverlay overlayView, GroupView groupView, SeriesSlice trendline, TrendlineModelParam modelParam, IForecastOption forecastOption)
      : base(overlayView, groupView, trendline, modelParam, forecastOption)
    {
    }

    protected override ITrendlineData ExtractTrendlineData(SeriesSlice trendline)
    {
      var plot = _cartesianTrendlineOverlayView()._getCartesianPlotView();
      return TrendlinePointExtractor.extract(plot, trendline, trendline._valueField());
    }
  }
}
