/*
 * Creates a PolarCoordinateSystem for a plot view; the as cast turns a definition that is not an
 * IPolarCoordinateSystemDefinition into null, which is passed on rather than raising an error
 * here.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolarCoordinateSystemBuilder : ICoordinateSystemViewBuilder
    {
        public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
        {
            return new PolarCoordinateSystem<IPolarCoordinateSystemDefinition>(plotView, definition as IPolarCoordinateSystemDefinition);
        }

        public static readonly PolarCoordinateSystemBuilder Instance = new PolarCoordinateSystemBuilder();
    }
}
