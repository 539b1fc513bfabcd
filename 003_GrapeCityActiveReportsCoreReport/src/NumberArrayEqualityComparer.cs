/*
 * Compares lists of doubles position by position, with the same null and length rules as the
 * generic list comparer. Each element pair goes to a single shared NaNAwareDoubleComparer, so NaN
 * values at matching positions are settled by their own branch instead of by ==, which is false
 * for NaN.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumberArrayEqualityComparer : IValueEquality<System.Collections.Generic.List<double>>
    {
        public             bool            _equalsWith(System.Collections.Generic.List<double> left, System.Collections.Generic.List<double> right)
{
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

if (left.Count != right.Count)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

// The loop stops at the first element pair the comparer rejects; for [1, NaN] against [1, NaN],
// the first pair is settled by == and the second by the both-NaN branch.
for (int index = ChartDataLoader.GetIntValue(0), count = left.Count; index < count; index += ChartDataLoader.GetIntValue(1))
{
if ((!   doubleComparer.AreEqual(ArrayExtensions.Get<    double>(left, index), ArrayExtensions.Get<    double>(right, index)) ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}
}

return  ChartDataLoader.GetIntValue(1) != 0;
}

        private static readonly NaNAwareDoubleComparer doubleComparer = new NaNAwareDoubleComparer();
    }

    /// <summary>
    /// Handles the case of both values being NaN, and the case of neither being NaN, in separate
    /// branches; one NaN against a number falls through to the final return.
    /// </summary>
    internal class NaNAwareDoubleComparer
    {
            public bool  AreEqual(double left, double right)
{
int           leftCheck;
if (DoubleHelper.isNaN(left))
{
leftCheck        = 0;
}
else
{
leftCheck        = 1;
}

if (leftCheck == 0)
{
int           rightCheck;
if (DoubleHelper.isNaN(right))
{
rightCheck        = 0;
}
else
{
rightCheck        = 1;
}

if (rightCheck == 0)
{
return  ChartDataLoader.GetIntValue(1) != 0;
}
}

if (!DoubleHelper.isNaN(left))
{
if (!DoubleHelper.isNaN(right))
{
return left == right;
}
}

return  0 != ChartDataLoader.GetIntValue(0);
}
    }
}
