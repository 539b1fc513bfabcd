// Named after the overlay aggregates of the chart definition (ReferenceLineAggregateType), which are parsed into it by name.
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal enum ReferenceLineAggregate
    {
        Sum, Count, Average, Max, Min, Median, Percentile
    }
}
