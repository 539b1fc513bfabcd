/*
 * Hands the plot view and definition to a new CartesianCoordinateSystemView2, one view per call.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
   using _baseClass = ICoordinateSystemViewBuilder;
   internal class CoordinateSystemViewBuilder3 : _baseClass
   {
       public ICoordinateSystemView _buildCoordinateSystemView(IPlotView viewModel, ICoordinateSystemDefinition definition)
       {
           return new CartesianCoordinateSystemView2(viewModel, definition);
       }
   }
}
