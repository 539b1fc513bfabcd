/*
 * Compares nullable doubles with explicit handling of missing and NaN values. A pair of nulls and
 * a pair of NaNs share one return, a null or NaN facing any other value shares a second, and all
 * remaining pairs use exact ==. The static fields hold shared instances of this comparer and of
 * the double-list comparer.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableNumberEqualityComparer : IValueEquality<System.Nullable<double>>
    {
        public  bool     _equalsWith(System.Nullable<double> left, System.Nullable<double> right)
{
if ((!left.HasValue ? 0 : 1) == 0)
{
if ((!right.HasValue ? 0 : 1) == 0)
{
return  ChartDataLoader.GetIntValue(1) != 0;
}
}

int           leftCheck;
if (left.HasValue)
{
leftCheck        = 0;
}
else
{
leftCheck        = 1;
}

if (leftCheck != 0 || (!right.HasValue ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

int           leftNaN;
// Two NaNs need their own branch because == on NaN values is false under IEEE 754.
if (DoubleHelper.isNaN(left))
{
leftNaN        = 0;
}
else
{
leftNaN        = 1;
}

if (leftNaN == 0)
{
int           rightNaN;
if (DoubleHelper.isNaN(right))
{
rightNaN        = 0;
}
else
{
rightNaN        = 1;
}

if (rightNaN == 0)
{
return  ChartDataLoader.GetIntValue(1) != 0;
}
}

if (!DoubleHelper.isNaN(left))
{
if (!DoubleHelper.isNaN(right))
{
System.Nullable<double>        leftValue = left;
System.Nullable<double>        rightValue = right;
return leftValue.GetValueOrDefault() == rightValue.GetValueOrDefault() & leftValue.HasValue == rightValue.HasValue;
}
}

return  0 != ChartDataLoader.GetIntValue(0);
}

public                static readonly IValueEquality<System.Nullable<double>> _numberEqualityComparer = new NullableNumberEqualityComparer();
public                static readonly IValueEquality<System.Collections.Generic.List<double>> _numberArrayEqualityComparer = new NumberArrayEqualityComparer();
    }
}
