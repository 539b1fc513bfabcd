/*
 * Divides the SumAggregator result by the qualifying-value count from NumericSumAggregate. When
 * the count equals ChartDataLoader.GetDoubleValue(0), it returns that value without dividing, so
 * input with no qualifying values never divides by that count.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReciprocalMeanAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            var count = NumericSumAggregate._defaultAggregate._aggregate(items, accessor);
            if (count == (AggregateValue) ChartDataLoader.GetDoubleValue(0))
            {
                return (AggregateValue) ChartDataLoader.GetDoubleValue(0);
            }

            return (AggregateValue) ((double) SumAggregator._defaultAggregate._aggregate(items, accessor) / (double) count);
        }

        public static readonly ReciprocalMeanAggregate _defaultAggregate = new ReciprocalMeanAggregate();
    }
}
