/*
 * Holds legend options and builds a LegendLayerView for a plot from those options and the given
 * legend views. The five trailing constructor arguments are always passed as null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendLayerViewBuilder : ILegendLayerViewBuilder
    {
        private readonly ILegendOptions _options;

        public LegendLayerViewBuilder(ILegendOptions options)
        {
            _options = options;
        }

        public ILegendLayerView _buildLegendLayerView(IPlotView2 plotView, System.Collections.Generic.List<ILegendView> legendViews)
        {
            return new LegendLayerView(plotView, _options, legendViews, null, null, null, null, null);
        }
    }
}
