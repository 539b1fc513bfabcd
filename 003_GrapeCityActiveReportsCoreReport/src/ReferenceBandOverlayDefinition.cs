/*
 * Holds a reference-band option for one plot definition and builds the view for it. The base class
 * stores the option, which _getReferenceBandOverlayOption returns, together with a display mode
 * that falls back to OverlayDisplay.AllElements when the option leaves it unset. Views are built
 * only for cartesian plot views that are not text group views.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceBandOverlayDefinition : OverlayDefinitionBase<ReferenceBandOption>, IReferenceBandOverlayOwner, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
    {
        public ReferenceBandOverlayDefinition(IPlotDefinition2 plotDefinition, ReferenceBandOption option) : base(plotDefinition, option, EnumHelpers._toNonNullEnum<OverlayDisplay>(option.display, OverlayDisplay.AllElements))
        {
            // A legend definition is created for the plot here, while _getLegendItemsBuilder hands
            // out an EmptyLegendBuilder.
            _legendOverlayDefinition = new LegendDefinition(plotDefinition);
        }

        public ReferenceBandOption _getReferenceBandOverlayOption()
        {
            return overlayOption;
        }

        public override IOverlayViewBase _buildOverlayView(IPlotViewBase a)
        {
            if (!(a is ITextGroupView) && a is ICartesianPlotView)
            {
                return new ReferenceBandOverlayView(a as ICartesianPlotView, this);
            }
            return null;
        }

        public ILegendDescriptor _legendOverlayDefinition { get; private set; }

        /// <summary>
        /// A new EmptyLegendBuilder is created on every call.
        /// </summary>
        public ILegendItemBuilder _getLegendItemsBuilder()
        {
            return new EmptyLegendBuilder();
        }
    }
}
