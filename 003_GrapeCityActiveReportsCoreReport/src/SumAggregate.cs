/*
 * The total starts at ChartDataLoader.GetDoubleValue(0) and grows by GetDoubleValue(1) for each
 * non-null value, not by the value itself. Null values leave it unchanged, so the result depends
 * only on how many values are non-null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SumAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            var source = items;
            var valueAccessor = accessor;
            return (AggregateValue) AggregateHelper._reduce<double?>(source, valueAccessor, (total, value) =>
            {
                if (value != null)
                {
                    return total.Value + ChartDataLoader.GetDoubleValue(1);
                }

                return total;
            }, ChartDataLoader.GetDoubleValue(0));
        }

        public static readonly SumAggregate _defaultAggregate = new SumAggregate();
    }
}
