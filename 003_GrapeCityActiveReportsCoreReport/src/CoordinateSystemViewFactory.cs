/*
 * A shared, stateless factory that wraps every plot view and coordinate system definition in a new
 * PolarPlotView.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CoordinateSystemViewFactory : ICoordinateSystemViewBuilder
	{
		public static readonly CoordinateSystemViewFactory Instance = new CoordinateSystemViewFactory();

		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			return new PolarPlotView(plotView, definition);
		}
	}
}
