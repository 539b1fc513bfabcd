/*
 * Converts the VarianceAggregator result for the same items and accessor to double and takes its
 * square root; that aggregator does all the reading of the items.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SampleStandardDeviationAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            return (AggregateValue) MathHelper.sqrt((double) VarianceAggregator._defaultAggregate._aggregate(items, accessor));
        }

        public static readonly SampleStandardDeviationAggregate _defaultAggregate = new SampleStandardDeviationAggregate();
    }
}
