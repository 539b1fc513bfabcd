/*
 * Folds a list into one value. Each item becomes an AggregateValue, through the accessor when one
 * is given or through DataValueConverter.FromObject otherwise, and is passed with the running
 * result to the accumulator in list order; when the loop runs no steps, the seed comes back
 * unchanged.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AggregateHelper
    {
        public static T _reduce<T>(List<object> items, IValueAccessor<AggregateValue> accessor, ValueAccumulator<T> accumulator, T seed)
        {
            for (var i = ChartDataLoader.GetIntValue(0); i < items.Count; i += ChartDataLoader.GetIntValue(1))
            {
                var value = accessor == null ? DataValueConverter.FromObject(items[i]) : accessor._getValue(items[i]);
                seed = accumulator(seed, value);
            }

            return seed;
        }
    }
}
