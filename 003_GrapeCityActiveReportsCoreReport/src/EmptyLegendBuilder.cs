/*
 * Legend item builder that ignores the chart state and the panel and returns a new empty list on
 * each call, so it produces no legend items.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class EmptyLegendBuilder : ILegendItemBuilder
    {
        /**
         * @param chartState
         * @param chartPanel
         */
        public List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView chartState, IOverlayViewBase chartPanel)
        {
            return new List<LegendItemBase>();
        }
    }
}
