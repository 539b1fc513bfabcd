using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;

namespace GrapeCity.ActiveReports.Drawing
{
    /// <summary>
    /// A figure of lines, arcs, rectangles and polygons (in twips) that a region is made from: the
    /// outline of a chart element's interactive area.
    /// </summary>
    public class PathEx
    {
        internal readonly GraphicsPath Path = new GraphicsPath();

        /// <summary>
        /// An arc of the ellipse in the box; angles in degrees, clockwise from the x axis.
        /// </summary>
        public void AddArc(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            Path.AddArc(x, y, width, height, startAngle, sweepAngle);
        }

        public void AddLineTo(Vector2 point)
        {
            PointF last = Path.PointCount > 0 ? Path.GetLastPoint() : new PointF(point.X, point.Y);
            Path.AddLine(last, new PointF(point.X, point.Y));
        }

        public void AddLines(Vector2[] points)
        {
            PointF[] converted = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                converted[i] = new PointF(points[i].X, points[i].Y);
            }
            if (converted.Length > 0)
            {
                Path.AddLines(converted);
            }
        }

        public void AddRectangle(RectangleF rectangle)
        {
            Path.AddRectangle(rectangle);
        }

        public void AddPolygon(PointF[] points)
        {
            if (points.Length > 2)
            {
                Path.AddPolygon(points);
            }
        }

        public void AddPath(PathEx path)
        {
            Path.AddPath(path.Path, false);
        }

        public void CloseFigure()
        {
            Path.CloseFigure();
        }
    }
}
