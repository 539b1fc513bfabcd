/*
 * A shared, stateless factory whose one instance, _viewBuilder, creates a new CoordinateSystemView
 * for each plot view and definition it is given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CoordinateSystemViewBuilder2 : ICoordinateSystemViewBuilder
	{
		public static readonly CoordinateSystemViewBuilder2 _viewBuilder = new CoordinateSystemViewBuilder2();

		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			return new CoordinateSystemView(plotView, definition);
		}
	}
}
