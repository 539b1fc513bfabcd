/*
 * Static helpers for 2D matrix work: building a rotation, mapping single points, point lists, x/y
 * curves and coordinate pairs through a matrix, and scaling or translating a matrix. _scaleAt and
 * _translatePrepend change the passed matrix in place, while the others return new results.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointTransforms
    {
        public static IMatrix _buildRotateMatrix(double angle, IPoint center = null)
        {
            Matrix matrix = new Matrix(null);
            matrix.rotate(angle, center);
            return matrix;
        }

        public static IPoint _transformPoint(IMatrix tr, IPoint p, IPoint dst = null)
        {
            return tr.transformPoint(p.X, p.Y, dst);
        }

        public static List<IPoint> _transformPoints(IMatrix tr, List<IPoint> ps)
        {
            return ps.Select(p => _transformPoint(tr, p)).ToList();
        }

        public static IPointSeries _transformCurve(IMatrix tr, List<double> xs, List<double> ys)
        {
            // Mismatched lengths throw a ChartFormatException before any point is transformed.
            if (xs.Count != ys.Count)
            {
                throw new ChartFormatException(ErrorCode.ArgumentNotMatchedArray, new object[] { xs, ys });
            }

            PointSeries2 series = new PointSeries2(new List<double>(), new List<double>());
            var count = xs.Count;
            for (var i = 0; i < count; i++)
            {
                IPoint point = tr.transformPoint(xs[i], ys[i], null);
                series.Xs.Add(point.X);
                series.Ys.Add(point.Y);
            }

            return series;
        }

        public static List<double> _transformCoordinatePoint(IMatrix tr, double x, double y,
            List<double> dst = null)
        {
            if (dst == null)
            {
                dst = new List<double>();
            }

            IPoint point = tr.transformPoint(x, y, null);
            // An existing dst is reused only if it already has at least two slots. For example, a
            // caller's one-element list is replaced by a new two-element list, and the caller's
            // list stays unchanged.
            if (dst == null || dst.Count < 2)
            {
                dst = new List<double>();
                dst.Add(point.X);
                dst.Add(point.Y);
            }
            else
            {
                dst[0] = point.X;
                dst[1] = point.Y;
            }

            return dst;
        }

        public static void _scaleAt(IMatrix tr, double sx, double sy, IPoint center = null)
        {
            var x = center == null ? 0 : center.X;
            var y = center == null ? 0 : center.Y;

            // The offset x*(1-sx) keeps the center fixed. With sx=2 and center x=5, the offset is
            // -5, and x=5 maps to 2*5-5=5.
            List<double> values = new List<double> { sx, 0, 0, sy, x * (1 - sx), y * (1 - sy) };
            tr.transform(new Matrix(values));
        }

        public static void _translatePrepend(IMatrix tr, double tx, double ty)
        {
            IMatrix translation = new Matrix(new List<double> { 1, 0, 0, 1, tx, ty });
            // The translation is combined with the current matrix first. tr is then reset and
            // loaded with that product, so the old transform is not applied twice.
            translation.transform(tr);
            tr.reset();
            tr.transform(translation);
        }
    }
}
