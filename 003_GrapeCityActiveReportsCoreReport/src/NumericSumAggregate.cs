/*
 * Folds the list into a total that starts at ChartDataLoader.GetDoubleValue(0) and grows by
 * GetDoubleValue(1) for each qualifying value, not by the value itself. A value qualifies when
 * DoubleHelper.TypeOf gives the first checked type name and the value is not NaN, or when it gives
 * the second. PopulationVarianceAggregate and ReciprocalMeanAggregate use this total as their
 * divisor.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumericSumAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            var source = items;
            var valueAccessor = accessor;
            return (AggregateValue) AggregateHelper._reduce<double?>(source, valueAccessor, (total, value) =>
            {
                if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("丳", 61581))
                {
                    if (!DoubleHelper.isNaN(value))
                    {
                        return total.Value + ChartDataLoader.GetDoubleValue(1);
                    }
                }

                if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("乷", 59534))
                {
                    return total.Value + ChartDataLoader.GetDoubleValue(1);
                }

                return total;
            }, ChartDataLoader.GetDoubleValue(0));
        }

        public static readonly NumericSumAggregate _defaultAggregate = new NumericSumAggregate();
    }
}
