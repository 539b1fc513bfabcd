/*
 * Defines a trendline overlay for a plot. It keeps the trendline option, creates a legend
 * definition at construction and builds a view only for suitable cartesian plots.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class TrendlineOverlay : OverlayDefinitionBase<TrendlineOption>, ITrendlineOverlayOwner, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
    {
        private ILegendDescriptor legendOverlayDefinition;

        public TrendlineOverlay(IPlotDefinition2 plotDefinition, TrendlineOption option) : base(plotDefinition, option, (EnumHelpers._toNonNullEnum<OverlayDisplay>(option.display, (OverlayDisplay)ChartDataLoader.GetIntValue(0))))
        {
            // The legend definition is built once per overlay and exposed read-only through
            // _legendOverlayDefinition.
            _legendOverlayDefinition = new LegendDefinition(plotDefinition);
        }
        public TrendlineOption _getTrendlineOverlayOption()
        {
            return overlayOption;
        }
        public override IOverlayViewBase _buildOverlayView(IPlotViewBase plotView)
        {
            // Text group views are excluded even when they are cartesian, and any other plot type
            // gets null.
            if (((!((object)(plotView) is ITextGroupView) ? 0 : 1) == 0 ? ((object)(plotView) is ICartesianPlotView) : false))
            {
                return new TrendlineOverlayView(((object)(plotView) as ICartesianPlotView), this);
            }
            return null;
        }
        public ILegendItemBuilder _getLegendItemsBuilder()
        {
            // A new legend items builder is created on each call, so no builder state is shared
            // between callers.
            return new LegendItemsBuilder2();
        }
        public ILegendDescriptor _legendOverlayDefinition
        {
            get
            {
                return legendOverlayDefinition;
            }

            private set
            {
                legendOverlayDefinition = value;
            }
        }
    }
}
