/*
 * Picks items from a list by start, end and step, like a slice with a stride, where negative
 * positions count from the end.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class StepRangeFilter<T0> : IListFilter<T0>
    {
        protected readonly double? startValue;
        protected readonly double? endValue;
        protected readonly double? stepValue;

        public StepRangeFilter(double? start, double? end, double? step)
        {
            startValue = start;
            endValue = end;
            stepValue = step;
        }

        public List<T0> _filter(List<T0> items)
        {
            if (items == null)
            {
                return null;
            }

            double count = items.Count;
            var start = startValue != null && !DoubleHelper.isNaN(startValue) ? startValue.Value : 0;
            // A missing or NaN start means 0, a missing, zero or NaN end means the whole list, and
            // a missing, zero or NaN step means 1.
            var end = endValue == null || endValue == 0 || DoubleHelper.isNaN(endValue) ? count : endValue.Value;

            var step = stepValue == null || stepValue == 0 || DoubleHelper.isNaN(stepValue) ? 1 : stepValue.Value;

            // With 10 items, start -3 and no end give positions 7 to 9, and positions past the end
            // clamp to 10.
            start = start < 0 ? Math.Max(0, start + count) : Math.Min(count, start);
            end = end < 0 ? Math.Max(0, end + count) : Math.Min(count, end);

            var result = new List<T0>();
            // The i >= 0 test ends the loop when a negative step walks below zero.
            for (var i = start; i < end && i >= 0; i += step)
            {
                ArrayExtensions.Push(result, new[] { ArrayExtensions.Get(items, i) });
            }

            return result;
        }
    }
}
