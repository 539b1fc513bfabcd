/*
 * Builds a CartesianGroupView only when the plot definition implements ICartesianCoordinatePlot
 * and the data is an ICartesianPlotDataModel. Any other combination returns null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SecondaryPlotViewFactory : IPlotViewBuilder
  {
    public IPlotViewBase _buildPlotView(IPlotAreaView chartView, IPlotDefinition2 plot, IPlotData seriesView)
    {
      if(plot is ICartesianCoordinatePlot)
      {
        if (seriesView is ICartesianPlotDataModel)
        {
          return new CartesianGroupView<IPlotAreaView>(chartView, plot as ICartesianCoordinatePlot, seriesView as ICartesianPlotDataModel);
        }
      }

      return null;
    }
  }
}
