/*
 * Reduces a list of nullable values to a single reference-line value, using the aggregate chosen
 * in a ReferenceLineOption and passing each statistic to ChartStatistics. A null or empty list, an
 * unset aggregate or an aggregate outside the listed cases gives null.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceLineAggregator
    {
        public static double? aggregate(List<double?> values, ReferenceLineOption referenceLineOption)
        {
            if (values == null)
                return null; 
            // An empty list returns null before the option is read, so referenceLineOption is only
            // touched when there is data.
            if (values.Count > 0)
            {
                var aggregate = referenceLineOption.aggregate;
                if (aggregate.HasValue)
                {
                    switch (aggregate.Value)
                    {
                        case ReferenceLineAggregate.Count:
                            return ChartStatistics.Count(values);
                        case ReferenceLineAggregate.Sum:
                            return ChartStatistics.Sum(values);
                        case ReferenceLineAggregate.Max:
                            return ChartStatistics.Max(values);
                        case ReferenceLineAggregate.Min:
                            return ChartStatistics.Min(values);
                        case ReferenceLineAggregate.Average:
                            return ChartStatistics.Average(values);
                        case ReferenceLineAggregate.Median:
                            return ChartStatistics.Median(values);
                        case ReferenceLineAggregate.Percentile:
                            // Percentile reads its rank from arguments.k; INC selects the
                            // inclusive computation, and any other percentileType falls through to
                            // the exclusive one.
                            if (referenceLineOption.arguments.percentileType == PercentileType.INC)
                                return ChartStatistics.PercentileINC(values, referenceLineOption.arguments.k);
                            return ChartStatistics.PercentileEXC(values, referenceLineOption.arguments.k);
                        default:
                            return null;
                    }
                }
            }
            return null;
        }
    }
}
