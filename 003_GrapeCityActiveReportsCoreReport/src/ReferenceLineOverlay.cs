/*
 * Wraps a ReferenceLineOption as an overlay definition on a plot. It supplies the option itself, a
 * cartesian overlay view, a legend items builder and a legend definition created for the same
 * plot.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reference line overlay definition
    /// </summary>
    class ReferenceLineOverlay : OverlayDefinitionBase<ReferenceLineOption>, IReferenceLineOverlayDefinition, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
    {
        /// <summary>
        /// A display left unset in the option falls back to default(OverlayDisplay).
        /// </summary>
        public ReferenceLineOverlay(IPlotDefinition2 plotDefinition, ReferenceLineOption overlayDefinition) : base(plotDefinition, overlayDefinition, EnumHelpers._toNonNullEnum<OverlayDisplay>(overlayDefinition.display, default(OverlayDisplay)))
        {
            _legendOverlayDefinition = new LegendDefinition(plotDefinition);
        }

        public ReferenceLineOption _getReferenceLineOverlayOption() => overlayOption;

        public override IOverlayViewBase? _buildOverlayView(IPlotViewBase groupView)
        {
            // Text group views and plots that are not cartesian get no overlay view, so null is
            // returned.
            if (!(groupView is ITextGroupView))
            {
                if (groupView is ICartesianPlotView cartesianPlotView)
                {
                    return new CartesianReferenceLineOverlayView(cartesianPlotView, this);
                }
            }

            return null;
        }

        public ILegendItemBuilder _getLegendItemsBuilder()
        {
            // A new builder is returned on each call; it keeps no state between builds.
            return new ReferenceLineLegendItemsBuilder();
        } 

        /// <summary>
        /// Legend overlay definition for this overlay.
        /// </summary>
        public ILegendDescriptor? _legendOverlayDefinition
        {
            get; 
            private set;
        }
    }
}
