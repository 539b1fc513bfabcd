/*
 * Sankey category encoding with separate from and to data field definitions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyCategoryEncoding : ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost
  {
    IDataFieldDefinition _fromFieldDefinition { get; }

    IDataFieldDefinition _toFieldDefinition { get; }
  }
}
