/*
 * Writable encoding set whose detail and value encodings are settable lists, plus a settable
 * category encoding, unlike the array-based IEncodingCollection.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface IMutableEncodingCollection : IEncodingsDefinitionWritable
  {
    List<IDetailEncoding> _detailEncodingDefinitions { get; set; }

    List<IValueEncoding> _valueEncodingDefinitions { get; set; }

    ICategoryEncoding2 _categoryEncodingDefinition { get; set; }
  }
}
