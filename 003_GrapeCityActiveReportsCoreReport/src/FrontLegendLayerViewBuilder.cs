/*
 * Creates a FrontLegendLayerView, which itself picks out the Plot-positioned legends from the full
 * list given.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FrontLegendLayerViewBuilder : ILegendLayerViewBuilder
    {
        public ILegendLayerView _buildLegendLayerView(IPlotView2 plotView, List<ILegendView> legendViews)
        {
            return new FrontLegendLayerView(plotView, legendViews);
        }
    }
}
