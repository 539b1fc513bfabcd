/*
 * Lists the aggregate functions a legacy chart definition can name; None comes first, so it is the
 * zero default of an unset field.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  using System;

  internal enum AggregateType
  {
    None,
    Average,
    Count,
    CountOfAll,
    CountDistinct,
    List,
    Max,
    Min,
    PopulationStandardDeviation,
    PopulationVariance,
    Range,
    StandardDeviation,
    Sum,
    Variance,
    Last
  }
}
