/*
 * Creates a rankflow plot view for a plot area only when the plot exists, the plot option's type
 * equals the rankflow type string, and both option objects implement the rankflow and parallel
 * data model interfaces; in every other case it returns null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RankflowPlotViewBuilder : IPlotViewBuilder
  {
    public IPlotViewBase _buildPlotView(IPlotAreaView plot, IPlotDefinition2 plotOption, IPlotData option)
    {
      if (plot == null)
      {
        return null;
      }
      if (plotOption._plotOption.type != TextResources.DecodeText("", 58471))
      {
        return null;
      }
      if (!(plotOption is IRankflowPlotDataModel))
      {
        return null;
      }
      if (!(option is IParallelPlotDataModel))
      {
        return null;
      }
      var rankflowChartOption = plotOption as IRankflowPlotDataModel;
      var rankFlowDesignerOption = option as IParallelPlotDataModel;
      return new RankflowPlotView<IPlotAreaView>(plot, rankflowChartOption, rankFlowDesignerOption);
    }
  }
}
