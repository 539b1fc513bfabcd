/*
 * Returns the first non-null value in list order, read through the accessor or
 * DataValueConverter.FromObject, and reads no item after it; returns null when no item yields a
 * non-null value.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FirstNonEmptyAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            for (var i = ChartDataLoader.GetIntValue(0); i < items.Count; i += ChartDataLoader.GetIntValue(1))
            {
                var value = accessor == null ? DataValueConverter.FromObject(items[i]) : accessor._getValue(items[i]);
                if (value != null)
                {
                    return value;
                }
            }

            return null;
        }

        public static readonly FirstNonEmptyAggregate _defaultAggregate = new FirstNonEmptyAggregate();
    }
}
