/*
 * Tests whether a rotated shape overlaps any rectangle, or any other rotated shape, in a list, and
 * stops at the first overlap found.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;

    internal partial class IntersectionChecker
    {
        private static bool IntersectsAnyRectangle(RotatedShape shape, List<IRectangle> rectangles)
        {
            foreach (var rectangle in rectangles)
            {
                if (rectangle == null)
                {
                    // A null entry throws, but only if no earlier entry already overlapped.
                    throw new ChartFormatException(ErrorCode.ArgumentInvalid, new object[] { rectangle });
                }
                else if (GeometryUtils._whetherIntersect(shape, new RotatedShape((rectangle.Left + rectangle.right) / 2, (rectangle.Top + rectangle.bottom) / 2, rectangle.width, rectangle.height, 0)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IntersectsAnyShape(RotatedShape shape, List<RotatedShape> shapes)
        {
            foreach (var other in shapes)
            {
                if (other == null)
                {
                    // A null entry throws unless an earlier one already overlapped.
                    throw new ChartFormatException(ErrorCode.ArgumentInvalid, new object[] { other });
                }
                else if (GeometryUtils._whetherIntersect(other, shape))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
