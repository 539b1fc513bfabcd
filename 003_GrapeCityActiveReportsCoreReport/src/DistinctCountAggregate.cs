/*
 * Counts distinct non-null values by remembering each value already seen in a per-call store, and
 * adds ChartDataLoader.GetDoubleValue(1) to the running total only the first time a value appears.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DistinctCountAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            // Created on each call, so values seen in one aggregation never affect another.
            var keyCounts = new IValueStore<AggregateValue, int?>();
            return (AggregateValue) AggregateHelper._reduce<double?>(items, accessor,
                (count, value) =>
                {
                    if (value != null)
                    {
                        var seen = keyCounts._get(value);
                        // For values a, b, a, the first a and b are each marked and each raise the
                        // total; the second a finds its mark and leaves the total as it is.
                        if (seen.GetValueOrDefault() == ChartDataLoader.GetIntValue(1))
                        {
                            return count;
                        }

                        keyCounts._set(value, ChartDataLoader.GetIntValue(1));
                        return count.Value + ChartDataLoader.GetDoubleValue(1);
                    }

                    return count;
                }, ChartDataLoader.GetDoubleValue(0));
        }

        public static readonly DistinctCountAggregate _defaultAggregate = new DistinctCountAggregate();
    }
}
