/*
 * Read-only encoding set that exposes detail and value encodings as arrays.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IEncodingCollection : IEncodingsDefinition2
  {
    IDetailEncoding[] _detailEncodingDefinitions { get; }

    IValueEncoding[] _valueEncodingDefinitions { get; }
  }
}
