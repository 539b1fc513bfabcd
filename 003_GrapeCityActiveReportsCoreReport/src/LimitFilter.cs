/*
 * Picks a single item from a list by position, counting from the end for negative offsets, and
 * returns it in a one-item list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class LimitFilter<T0> : IListFilter<T0>
    {
        protected readonly double offset;

        public LimitFilter(double offset)
        {
            this.offset = offset;
        }

        public List<T0> _filter(List<T0> items)
        {
            if (items == null)
            {
                return null;
            }

            // Offsets clamp into range and fractions truncate. With 5 items, -1 gives 4, -10 gives
            // 0, 9 gives 4 and 2.7 gives 2, while an empty list always gives null.
            var index = offset < 0 ? (int)Math.Max(0, offset + items.Count) : (int)Math.Min(items.Count - 1, offset);
            List<T0> result = null;

            if (index < items.Count && index >= 0)
            {
                result = new List<T0>();
                ArrayExtensions.Push(result, new[] { ArrayExtensions.Get(items, index) });
            }

            return result;
        }
    }
}
