/*
 * Static helpers that pass their arguments straight to the Point2D, RegionSize and Rectangle
 * constructors and hand the results back as IPoint, ISize and IRectangle.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class GeometryFactory
    {
        public static IPoint buildPoint(double x, double y)
        {
            return new Point2D(x, y);
        }

        public static ISize buildSize(double width, double height)
        {
            return new RegionSize(width, height);
        }

        public static IRectangle buildRectangle(double x, double y, double width, double height)
        {
            return new Rectangle(x, y, width, height);
        }
    }
}
