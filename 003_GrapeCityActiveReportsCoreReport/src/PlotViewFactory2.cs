namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlotViewFactory2 : IPlotViewBuilder
  {

    public IPlotViewBase _buildPlotView(IPlotAreaView chartView, IPlotDefinition2 plot, IPlotData seriesView)
    {
      if(plot is IBarChartModel)
      {
        if (seriesView is ICartesianPlotDataModel)
        {
          return new CartesianPlotView<IPlotAreaView>(chartView, plot as IBarChartModel, seriesView as ICartesianPlotDataModel);
        }
      }

      return null;
    }
  }
}
