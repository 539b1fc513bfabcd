/*
 * Builds the list view for one fixed edge position, handing it only the legends whose position
 * matches.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendListViewBuilder : ILegendListViewBuilder
    {
        private readonly LegendPosition position;
        public LegendListViewBuilder(LegendPosition position)
        {
            this.position = position;
        }

        public ILegendListView _buildLegendListView(ILegendLayerView layerView, List<ILegendView> legendViews)
        {
            legendViews = ArrayExtensions.filter(legendViews, MatchesPosition);
            // With no matching legends, no view is built and null is returned, so the back layer
            // skips that edge entirely.
            if (legendViews.Count > 0)
            {
                return new LegendListView(layerView, legendViews, position);
            }
            return null;
        }

        private bool MatchesPosition(ILegendView legendView)
        {
            return legendView._position() == position;
        }
    }
}
