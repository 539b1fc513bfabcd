/*
 * Value encoding that returns its data field definitions as an array.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IFieldEncodingDefinition : IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
  {
    IDataFieldDefinition[] _getFieldDefinitions();
  }
}
