/*
 * A generic base for overlay definitions that belong to a plot definition, keeping the typed
 * overlay option and its display setting. Configuration and the plot definition are taken from the
 * owning plot definition, and subclasses supply only _buildOverlayView.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class OverlayDefinitionBase<TOverlayOption> : ChartElement<IPlotDefinition2>, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost where TOverlayOption : ConditionOption
    {
        protected readonly TOverlayOption overlayOption;
        private readonly OverlayDisplay display;
        public abstract IOverlayViewBase _buildOverlayView(IPlotViewBase plotView);
        public OverlayDefinitionBase(IPlotDefinition2 plotDefinition, TOverlayOption overlayOption, OverlayDisplay display) : base(plotDefinition)
        {
            this.overlayOption = overlayOption;
            this.display = display;
        }
        /// <summary>
        /// Returns the typed option widened to ConditionOption, which every option type must derive
        /// from.
        /// </summary>
        public ConditionOption _getOverlayOption() => overlayOption;
        public OverlayDisplay _getDisplay() => display;
        public IChartConfig _getDvConfigOption() => this.owner._getDvConfigOption();
        public IPlotDefinition2 _getPlotDefinition() => owner;

    }
}
