/*
 * Subtracts the minimum from the maximum found by the two ExtremumAggregate instances, treating a
 * null extreme as ChartDataLoader.GetDoubleValue(0). The subtraction runs only when neither
 * extreme equals the AggregateValue built from an empty string and at least one has a type name
 * other than the checked one; otherwise the result is GetDoubleValue(2). The items are read twice,
 * once per extreme.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RangeAggregate : IValueAggregator
    {
        public AggregateValue _aggregate(List<object> items, IValueAccessor<AggregateValue> accessor)
        {
            var max = ExtremumAggregate._maxAggregate._aggregate(items, accessor);
            var min = ExtremumAggregate._minAggregate._aggregate(items, accessor);
            if (max != (AggregateValue) "" && min != (AggregateValue) "" &&
                (DoubleHelper.TypeOf(max) != TextResources.DecodeText("丳", 62445)
                 || DoubleHelper.TypeOf(min) != TextResources.DecodeText("丳", 62445)))
            {
                return (AggregateValue) ((max == null ? ChartDataLoader.GetDoubleValue(0) : (double) max) -
                                         (min == null ? ChartDataLoader.GetDoubleValue(0) : (double) min));
            }

            return (AggregateValue) ChartDataLoader.GetDoubleValue(2);
        }

        public static readonly RangeAggregate _defaultAggregate = new RangeAggregate();
    }
}
