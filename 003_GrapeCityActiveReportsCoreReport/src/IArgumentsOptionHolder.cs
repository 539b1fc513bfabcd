/*
 * Combines eight definition interfaces into one and adds a single read-only size-range option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IArgumentsOptionHolder : INumericFieldDefinition, DataFieldBinding, ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition, IAggregatedFieldEncoding
  {
    ISizeRange _argumentsOption { get; }
  }
}
