/*
 * Styles stock point views by starting from a default style and layering options onto it. The
 * order is the plot's config style, then the plot or alternate style, then the series data-model
 * style, then the series internal style, then the point's internal style. Options applied later
 * are layered over earlier ones.
 */
using GrapeCity.DataVisualization.Chart;


using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StockStyleApplier<TPointView> : StyleApplier2<TPointView>
        where TPointView : IStockPointView
    {
        public StockStyleApplier(bool isAlternate = false, IPointColorBuilder colorBuilder = null) : base(isAlternate, colorBuilder)
        { }
        protected override TPointView CastToSeriesView(IChartPointView pointView)
        {
            // Any point view that is not a stock point is rejected with an InvalidArgument chart
            // error.
            if ((pointView as ICartesianPointView) is IStockPointView)
                return (TPointView)pointView;
            throw new ChartTypeException(GrapeCity.DataVisualization.Chart.ErrorCode.InvalidArgument);
        }
        protected override IStyle2 CreateDefaultPointStyle()
        {
            return StyleBuilder._buildStyle
(null, null, null, "", ChartDataLoader.GetIntValue(1), null, null);
        }
        protected override void ApplyPointStyleOptions(IStyle2 style, TPointView pointView)
        {
            // plot style option
            ChartOptionConverter._applyStyleOption(style, pointView._getPlotView
()._getDefinition()._getDvConfigOption().style);
            // plot style
            ApplyStyleOption(style, GetPlotStyle(pointView));
            // An alternate point with no alternate style has its fill cleared here. Series and
            // point styles applied afterward can still set a fill.
            if (pointView._isAlternate() && pointView._getPlotView()._getDefinition()._plotConfigOption.altStyle == null)
            {
                StyleBuilder._applyFill
(style, ChartColor.None());
            }
            // series style
            ApplyStyleOption(style, pointView._getCartesianSeriesView()._getCartesianSeriesDataModel()._seriesStyle
());
            ApplyStyleOption(style, pointView._getCartesianSeriesView()._internalStyle
());
            ApplyStyleOption(style, pointView._internalStyle
());
        }
        protected IMarkerStyle GetPlotStyle(TPointView pointView)
        {
            // Alternate points use the plot's altStyle when one is defined. All other points use
            // the plot's regular style.
            if (pointView._isAlternate() && pointView._getPlotView()._getDefinition()._plotConfigOption.altStyle != null)
            {
                return pointView._getPlotView()._getDefinition()._plotConfigOption.altStyle;
            }
            return pointView._getPlotView()._getDefinition()._plotConfigOption.style;
        }
    }
}
