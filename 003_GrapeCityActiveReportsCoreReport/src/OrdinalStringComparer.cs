/*
 * Compares strings with C# ==, which is ordinal and case-sensitive, after the usual null handling.
 * The static fields share one instance and a list comparer built on it for string lists.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OrdinalStringComparer : IValueEquality<string>
    {
        public  bool _equalsWith(string left, string right)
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

// An empty string is not null, so it reaches == and matches only another empty string.
if (leftCheck != 0 || (right == null ? 0 : 1) == 0)
{
return  0 != ChartDataLoader.GetIntValue(0);
}

return left == right;
}
public                static readonly OrdinalStringComparer _stringEqualityComparer = new       OrdinalStringComparer();
public                static readonly ListEqualityComparer<string> _stringArrayEqualityComparer = new  ListEqualityComparer<string>(_stringEqualityComparer);
    }
}
