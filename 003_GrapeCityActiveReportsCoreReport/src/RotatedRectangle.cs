/*
 * A quadrilateral with horizontal top and bottom edges, whose top edge can be shifted sideways by
 * a slant angle. FromCenter computes the four corners from a centre, a bottom width, a top width,
 * a height and an angle. _inverse and _rotate then change those corners in place and return the
 * same instance. The corners are kept in the order top-left, top-right, bottom-right, bottom-left,
 * and _points, _rotate, _contains and equalsWith all use that order.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RotatedRectangle : ShapeBase
    {
        private IPoint _topLeft;

        private IPoint _bottomLeft;

        private IPoint _topRight;

        private IPoint _bottomRight;

        /// <summary>
        /// width is the bottom edge length and topWidth the top edge length. angle is in degrees
        /// and must lie strictly between 0 and 180, otherwise a ChartTypeException is thrown.
        /// </summary>
        public static RotatedRectangle FromCenter(IPoint center, double width, double topWidth, double height, double angle)
        {
            // The top edge has the smaller Y, since it is the centre minus half the height.
            double top = center.Y - height / 2.0;
            double left = center.X - width / 2.0;
            double bottom = center.Y + height / 2.0;
            Point2D bottomLeft = new Point2D(left, bottom);
            Point2D bottomRight = new Point2D(left + width, bottom);
            Point2D topLeft = new Point2D(0.0, 0.0);
            Point2D topRight = new Point2D(0.0, 0.0);
            topLeft.Y = top;
            topRight.Y = top;
            // Below 90 degrees the top edge shifts right by height divided by the tangent; for
            // example, height 10 at 45 degrees gives tan 1 and an offset of 10.
            if (angle > 0.0 && angle < 90.0)
            {
                double offset = height / MathHelper.tan(angle * MathHelper.PI / 180.0);
                topLeft.X = left + offset;
                topRight.X = left + offset + topWidth;
            }
            else if (angle == 90.0)
            {
                // At exactly 90 degrees the top edge starts straight above the bottom-left corner.
                topLeft.X = left;
                topRight.X = left + topWidth;
            }
            else if (angle > 90.0 && angle < 180.0)
            {
                // Above 90 degrees the top edge shifts left by height times the tangent of the
                // excess; for example, height 10 at 135 degrees gives tan 45 = 1, an offset of 10
                // to the left.
                double offset = height * MathHelper.tan((angle - 90.0) * MathHelper.PI / 180.0);
                topLeft.X = left - offset;
                topRight.X = left - offset + topWidth;
            }
            else
            {
                // An angle of 0 or 180, any angle outside that range, and NaN all reach this
                // branch.
                throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
            }
            return new RotatedRectangle(topLeft, topRight, bottomRight, bottomLeft);
        }

        public RotatedRectangle(IPoint topLeft, IPoint topRight, IPoint bottomRight, IPoint bottomLeft)
        {
            _topLeft = topLeft;
            _bottomLeft = bottomLeft;
            _topRight = topRight;
            _bottomRight = bottomRight;
        }

        public override string ShapeKind
        {
            get { return TextResources.DecodeText("", 63593); }
        }

        public List<IPoint> _points()
        {
            return new List<IPoint> { _topLeft, _topRight, _bottomRight, _bottomLeft };
        }

        private IPoint GetCenter()
        {
            // X comes from the midpoint of the top edge only, so for a slanted shape it is not the
            // average of all four corners.
            return new Point2D((_topLeft.X + _topRight.X) / 2.0, (_topLeft.Y + _bottomLeft.Y) / 2.0);
        }

        /// <summary>
        /// Swaps the left x values between top and bottom, and the right x values likewise, keeping
        /// each corner's Y. This mirrors the slant and the edge widths vertically, in place.
        /// </summary>
        public RotatedRectangle _inverse()
        {
            double x = _topLeft.X;
            _topLeft.X = _bottomLeft.X;
            _bottomLeft.X = x;
            x = _topRight.X;
            _topRight.X = _bottomRight.X;
            _bottomRight.X = x;
            return this;
        }

        public RotatedRectangle _rotate(double angle)
        {
            Matrix matrix = new Matrix(null);
            // The angle is given in degrees and converted to radians, then the shape is rotated
            // about GetCenter.
            matrix.rotate(angle * MathHelper.PI / 180.0, GetCenter());
            List<IPoint> transformed = PointTransforms._transformPoints(matrix, _points());
            // The corners are read back in the same order that _points produced them.
            _topLeft = ArrayExtensions.Get(transformed, 0);
            _topRight = ArrayExtensions.Get(transformed, 1);
            _bottomRight = ArrayExtensions.Get(transformed, 2);
            _bottomLeft = ArrayExtensions.Get(transformed, 3);
            return this;
        }

        /// <summary>
        /// A point counts as inside when its cross product with every edge, taken in stored corner
        /// order, is not negative; points lying on an edge therefore count as inside.
        /// </summary>
        public override bool _contains(IPoint point)
        {
            List<IPoint> points = _points();
            for (int i = 0; i < points.Count; i++)
            {
                IPoint current = ArrayExtensions.Get(points, i);
                IPoint next = ArrayExtensions.Get(points, (i + 1) % points.Count);
                Vector2D edge = new Vector2D(next.X - current.X, next.Y - current.Y);
                Vector2D toPoint = new Vector2D(point.X - current.X, point.Y - current.Y);
                if (edge.cross(toPoint) < 0.0)
                {
                    return false;
                }
            }
            return true;
        }

        public override bool equalsWith(IShape other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            RotatedRectangle rectangle = other as RotatedRectangle;
            if (rectangle == null)
            {
                return false;
            }
            // Both corner lists are built in the same stored order before they go to the shared
            // point-array comparer.
            List<IPoint> points = new List<IPoint> { _topLeft, _topRight, _bottomRight, _bottomLeft };
            List<IPoint> otherPoints = new List<IPoint> { rectangle._topLeft, rectangle._topRight, rectangle._bottomRight, rectangle._bottomLeft };
            return PointComparers._pointArrayEqualityComparer._equalsWith(points, otherPoints);
        }

        public override IShape clone()
        {
            // The copy is built from cloned corners rather than from this shape's own corner
            // objects.
            return new RotatedRectangle(_topLeft.clone(), _topRight.clone(), _bottomRight.clone(), _bottomLeft.clone());
        }
    }
}
