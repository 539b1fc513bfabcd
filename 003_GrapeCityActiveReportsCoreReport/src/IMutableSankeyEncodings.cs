/*
 * Writable Sankey encoding set: a settable Sankey category encoding with from and to fields, plus
 * settable detail and value encoding lists.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IMutableSankeyEncodings : IEncodingsDefinitionWritable
  {
    ISankeyCategoryEncoding _sankeyCategoryEncodingDefinition { get; set; }

    List<IDetailEncoding> _detailEncodingDefinitions { get; set; }

    List<IValueEncoding> _valueEncodingDefinitions { get; set; }
  }
}
