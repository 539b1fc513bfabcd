/*
 * Category encoding that also exposes its data field definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ICategoryEncoding2 : ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost
  {
    IDataFieldDefinition _getDataFieldDefinition();
  }
}
