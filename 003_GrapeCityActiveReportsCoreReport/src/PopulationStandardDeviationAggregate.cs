/*
 * Takes the square root of the PopulationVarianceAggregate result for the same items and accessor,
 * so it shares that aggregator's handling of small counts and its repeated passes over the items.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PopulationStandardDeviationAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            return (AggregateValue) MathHelper.sqrt((double) PopulationVarianceAggregate._defaultAggregate._aggregate(items, accessor));
        }

        public static readonly PopulationStandardDeviationAggregate _defaultAggregate = new PopulationStandardDeviationAggregate();
    }
}
