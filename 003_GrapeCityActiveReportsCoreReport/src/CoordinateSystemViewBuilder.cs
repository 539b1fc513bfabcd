/*
 * Builds a Cartesian system view from any plot view and coordinate system definition, without
 * checking the definition's type, through one shared static instance that holds no state.
 */
using GrapeCity.DataVisualization.Chart.Rendering;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CoordinateSystemViewBuilder : ICoordinateSystemViewBuilder
    {
        public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
        {
            return new CartesianSystemView(plotView, definition);
        }
        public static readonly CoordinateSystemViewBuilder _viewBuilder = new CoordinateSystemViewBuilder();
    }
}
