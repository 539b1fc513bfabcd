/*
 * Aggregates for a reference line; unlike AggregateType it has Median and Percentile but no None,
 * so Sum is the default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum ReferenceLineAggregateType
  {
    Sum,
    Count,
    Average,
    Max,
    Min,
    Median,
    Percentile
  }
}
