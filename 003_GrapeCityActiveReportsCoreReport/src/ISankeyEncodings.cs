/*
 * Read-only Sankey encoding set: a getter for the Sankey category encoding, and detail and value
 * encodings as lists.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyEncodings : IEncodingsDefinition2
  {
    ISankeyCategoryEncoding _getSankeyCategoryEncodingDefinition();

    List<IDetailEncoding> _detailEncodingDefinitions { get; }

    List<IValueEncoding> _valueEncodingDefinitions { get; }
  }
}
