/*
 * Extends IFieldAggregate with range encodings for field and label and an excludeNulls flag.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface RangeFieldOption : IFieldAggregate
    {
        RangeEncoding field { get; }
        RangeEncoding label { get; }
        bool excludeNulls { get; }
    }
}
