/*
 * Creates a BackLegendLayerView with no custom builders, so every edge uses the default position
 * filter.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BackLegendLayerViewBuilder : ILegendLayerViewBuilder
    {
        public ILegendLayerView _buildLegendLayerView(IPlotView2 plotView, List<ILegendView> legendViews)
        {
            return new BackLegendLayerView(plotView, legendViews, null);
        }
    }
}
