/*
 * Lets any self-comparing type act as an IValueEquality comparer. Two nulls share the return used
 * for a match and one null takes the mismatch return, so left.equalsWith(right) only ever sees two
 * non-null values.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class EquatableComparer<T> : IValueEquality<T> where T : IValueEquatable<T>
    {
        public         bool        _equalsWith(T left, T right)
{
if (((object)left == null ? 0 : 1) == 0)
{
if (((object)right == null ? 0 : 1) == 0)
{
return  ChartDataLoader.GetIntValue(1) != 0;
}
}

int           leftCheck;
if ((object)left != null)
{
leftCheck        = 0;
}
else
{
leftCheck        = 1;
}

if (leftCheck != 0 || ((object)right == null ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

return left.equalsWith(right);
}
    }
}
