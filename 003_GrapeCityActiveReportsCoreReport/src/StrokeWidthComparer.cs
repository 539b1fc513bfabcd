/*
 * Compares two IMargins edge by edge. Identical references, two nulls included, take the first
 * return, and one null or a differing left, right or top falls through to the last. When left,
 * right and top all match, the bottoms decide.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StrokeWidthComparer
    {
        public static bool _equalsStrokeWidthOption(IMargins a, IMargins b)
        {
            if (a == b)
                return ChartDataLoader.GetIntValue(1) != 0;
            if ((a != null
                    && b != null))
            {
                if (a.left == b.left)
                {
                    if (a.right == b.right)
                    {
                        if (a.top == b.top)
                        {
                            return a.bottom == b.bottom;
                        }
                    }
                }
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
    }
}
