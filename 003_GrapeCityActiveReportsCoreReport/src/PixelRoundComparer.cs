/*
 * Treats two nullable doubles as equal when they differ by less than a tolerance. Nulls and NaNs
 * follow the same pairing rules as the exact nullable comparer. A null tolerance, as in the shared
 * static instance, is replaced at comparison time by a default taken from GetDoubleValue.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PixelRoundComparer : IValueEquality<System.Nullable<double>>
    {

private readonly System.Nullable<double> tolerance;            public             PixelRoundComparer     (System.Nullable<double> tolerance = default)
{
this.tolerance        = tolerance;
}

public                  bool    _equalsWith(System.Nullable<double> left, System.Nullable<double> right)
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

// Past this check, both values are present and not NaN.
if (DoubleHelper.isNaN(left) || DoubleHelper.isNaN(right))
{
return  0 != ChartDataLoader.GetIntValue(0);
}

System.Nullable<double>        leftValue = left;
System.Nullable<double>        rightValue = right;
System.Nullable<double> difference;
if ((!(leftValue.HasValue & rightValue.HasValue) ? 0 : 1) == 0)
{
System.Nullable<double>         empty;
empty        = default(    System.Nullable<double>      )   ;
difference        = empty;
}
else
{
difference        = new             System.Nullable<double>(leftValue.GetValueOrDefault() - rightValue.GetValueOrDefault());
}

// The test is strict: with tolerance 0.5, 10.2 and 10.6 differ by 0.4 and match, while 10.0 and
// 10.5 differ by exactly 0.5 and do not.
return MathHelper.abs(difference) < EnumHelpers._toNonNullNumber(tolerance, ChartDataLoader.GetDoubleValue(50));
}
public                static readonly IValueEquality<System.Nullable<double>> _numberPixelRoundEqualityComparer = new PixelRoundComparer(default(System.Nullable<double>));
    }
}
