/*
 * Plot definition for parallel-style plots: value, detail and category encodings, a parallel plot
 * config option, and a comparer for ordering visual views.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IPlotDataModel : IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
  {
    IOrderComparer<IView> _visualViewOrderComparer { get; }

    IValueEncoding[] _getValueDefinitions();

    ISingleFieldDetailEncoding[] _getDetailDefinitions();

    ICategoryEncoding2 _getCategoryEncodingDefinition();

    ParallelPlotConfig _getParallelPlotConfigOption();
  }
}
