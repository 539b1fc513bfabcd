/*
 * Builds the list view that gathers legend views at one position. Only the builder whose position
 * matches the default container position produces one.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendListViewBuilder : ILegendListViewBuilder
    {
        private readonly SjsLegendPosition _position;
        private readonly bool _isDefaultContainer;

        public LegendListViewBuilder(ILegendOptions options, SjsLegendPosition position)
        {
            SjsLegendPosition defaultLegendContainerPosition;
            _position = position;
            // The default comes from EnumHelpers._toNonNullEnum, using options.excelPosition and a
            // loaded fallback position.
            defaultLegendContainerPosition = EnumHelpers._toNonNullEnum(options.excelPosition, (SjsLegendPosition)ChartDataLoader.GetIntValue(3));
            _isDefaultContainer = position == defaultLegendContainerPosition;
        }

        public ILegendListView _buildLegendListView(ILegendLayerView layerView, System.Collections.Generic.List<ILegendView> legendViews)
        {
            // Every other builder returns null, as does the default one when there are too few
            // views. LegendLayerView accepts a null list view.
            if (_isDefaultContainer && legendViews.Count > ChartDataLoader.GetIntValue(0))
            {
                return new LegendPositionLayout(layerView, legendViews, _position);
            }
            return null;
        }
    }
}
