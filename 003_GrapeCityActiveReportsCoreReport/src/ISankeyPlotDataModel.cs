/*
 * Sankey plot definition that keeps node coloring and flow coloring apart, each with its own
 * palette color provider, value color provider and color iterator, and supplies the encodings plus
 * node label, text, tooltip and config options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyPlotDataModel : IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
  {
    ISankeyEncodings _encodingsDefinition { get; }

    IPaletteColorProvider _nodePaletteColorProvider { get; }

    IValueColorProvider _nodeValueColorProvider { get; }

    IPaletteColorProvider _flowPaletteColorProvider { get; }

    IValueColorProvider _flowValueColorProvider { get; }

    /// <summary>
    /// Comparer for ordering visual views, the same member that IPlotDataModel declares.
    /// </summary>
    IOrderComparer<IView> _visualViewOrderComparer { get; }

    ISankeyLabelContainer _getNodeLabelDefinition();

    IColorIterator _nodeColorIterator();

    IColorIterator _flowColorIterator();

    DataLabelOptions2 _getNodeTextOption();

    TooltipOption _getNodeTooltipOption();

    TooltipOption _getFlowTooltipOption();

    SankeyConfig _getSankeyPlotConfigOption();
  }
}
