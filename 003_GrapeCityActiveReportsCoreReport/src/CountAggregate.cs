/*
 * Returns the number of list entries as a double without calling the accessor, so null values are
 * counted too; an empty list gives 0.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CountAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            return (AggregateValue) (double) items.Count;
        }

        public static readonly CountAggregate _defaultAggregate = new CountAggregate();
    }
}
