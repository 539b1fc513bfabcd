/*
 * Compares two lists position by position with a supplied item comparer, so list equality follows
 * whatever rule that comparer applies, such as the ordinal string rule used by
 * OrdinalStringComparer's shared list instance.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ListEqualityComparer<T> : IValueEquality<System.Collections.Generic.List<T>>
    {
        private readonly IValueEquality<T>    itemComparer;
        public ListEqualityComparer(IValueEquality<T> comparer)
        {
            itemComparer        = comparer;
        }
        public  bool     _equalsWith(System.Collections.Generic.List<T> left, System.Collections.Generic.List<T> right)
{
// Two null lists take the same return as lists whose items all match; exactly one null takes the
// mismatch return.
if ((left == null ? 0 : 1) == 0)
{
if ((right == null ? 0 : 1) == 0)
{
return  ChartDataLoader.GetIntValue(1) != 0;
}
}

int           leftCheck;
if (left != null)
{
leftCheck        = 0;
}
else
{
leftCheck        = 1;
}

if (leftCheck != 0 || (right == null ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

// Lists of different length are rejected before the item comparer is called even once.
if (left.Count != right.Count)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

for (int index = ChartDataLoader.GetIntValue(0), count = left.Count; index < count; index += ChartDataLoader.GetIntValue(1))
{
if ((!   itemComparer._equalsWith(ArrayExtensions.Get<    T>(left, index), ArrayExtensions.Get<    T>(right, index)) ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}
}

return  ChartDataLoader.GetIntValue(1) != 0;
}
    }
}
