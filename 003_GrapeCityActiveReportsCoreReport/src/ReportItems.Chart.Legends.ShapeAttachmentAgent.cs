/*
 * Computes attachment rectangles for a point as a pair of rotated shapes: an inner one from the
 * point's own rectangle and an outer one that also encloses the coordinates of the overlays given
 * at construction. Both go to the series' LAYOUT_ROTATOR, whose resulting corners become the
 * attachment rectangle. Overlays attached later are appended to the point view, not to the list
 * measured here.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ShapeAttachmentAgent : RectAttachmentAgentBase
    {
        private readonly List<IOverlayView2> _overlays;
        private readonly CartesianPointView _pointView;

        public override string _type()
        {
            return "RECT-ANNO";
        }

        /// <summary>
        /// With no overlays the outer shape equals the inner one. Otherwise the corners and every
        /// overlay coordinate are rotated by the negative of the shape angle into its unrotated
        /// frame and bounded there by min and max; the point derived from that box's left, top,
        /// width and height is rotated back by the shape angle, so the outer shape keeps the inner
        /// shape's angle.
        /// </summary>
        private RotatedShape _buildOuterShape()
        {
            RotatedShape shape = _buildInnerShape();
            if (_overlays.Count == 0)
            {
                return shape;
            }

            double angle = -shape.angle;

            IMatrix matrix = new Matrix(null);
            matrix.rotate(angle, null);

            List<double> xs = new List<double> { shape.leftTop.X, shape.rightTop.X, shape.leftBottom.X, shape.rightBottom.X };
            List<double> ys = new List<double> { shape.leftTop.Y, shape.rightTop.Y, shape.leftBottom.Y, shape.rightBottom.Y };

            foreach (IOverlayView2 overlay in _overlays)
            {
                // Overlays without POINT_COORDINATES are skipped and do not widen the outer shape.
                IPointCoordinates coordinates = overlay.queryInterface("POINT_COORDINATES") as IPointCoordinates;
                if (coordinates != null)
                {
                    ArrayExtensions.Push(xs, ArrayExtensions.toArray<double>(coordinates.XValues()));
                    ArrayExtensions.Push(ys, ArrayExtensions.toArray<double>(coordinates.YValues()));
                }
            }

            IPointSeries curve = PointTransforms._transformCurve(matrix, xs, ys);
            xs = curve.Xs;
            ys = curve.Ys;

            double left = MathHelper.min(ArrayExtensions.toArray<double>(xs));
            double top = MathHelper.min(ArrayExtensions.toArray<double>(ys));
            double width = MathHelper.max(ArrayExtensions.toArray<double>(xs)) - left;
            double height = MathHelper.max(ArrayExtensions.toArray<double>(ys)) - top;

            IPoint center = new Point2D(left + width / ChartDataLoader.GetDoubleValue(16), top + height / ChartDataLoader.GetDoubleValue(16));

            matrix.reset();
            matrix.rotate(-angle, null);
            center = PointTransforms._transformPoint(matrix, center, null);

            return new RotatedShape(center.X, center.Y, width, height, shape.angle);
        }

        private RotatedShape _buildInnerShape()
        {
            // Sizes are patched on the clone() result; a zero width or height becomes a loaded
            // constant so a zero-size point still yields an area.
            IRectangle rect = _pointView._getRectangle().clone();
            if (rect.width == 0)
            {
                rect.width = ChartDataLoader.GetDoubleValue(92);
            }

            if (rect.height == 0)
            {
                rect.height = ChartDataLoader.GetDoubleValue(92);
            }

            return RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(rect);
        }

        /// <summary>
        /// Returns null without a series or a LAYOUT_ROTATOR; otherwise copies only the four
        /// corners, leaving AutoXDir and AutoYDir unset.
        /// </summary>
        public override RectAttachmentInfo rectAttachmentInfo(IInterfaceQuery series)
        {
            if (series != null)
            {
                ILayoutRotator rotator = _queryInterface(series, "LAYOUT_ROTATOR") as ILayoutRotator;
                if (rotator != null)
                {
                    RotatedShape shape = rotator.layoutWithInnerAndOutterRotateRect(_buildInnerShape(), _buildOuterShape());
                    return new RectAttachmentInfo
                    {
                        leftTop = shape.leftTop,
                        leftBottom = shape.leftBottom,
                        rightTop = shape.rightTop,
                        rightBottom = shape.rightBottom
                    };
                }
            }

            return null;
        }

        public override void _onAttached(IOverlayView2 item)
        {
            ArrayExtensions.Push(_pointView._overlayItemViews(), new[] { item });
        }

        /// <summary>
        /// The overlays are pushed into a list created here, so later additions to or removals from
        /// the caller's list do not change the outer shape.
        /// </summary>
        public ShapeAttachmentAgent(CartesianPointView pointView, List<IOverlayView2> overlays)
        {
            _overlays = new List<IOverlayView2>();
            ArrayExtensions.Push(_overlays, ArrayExtensions.toArray<IOverlayView2>(overlays));
            _pointView = pointView;
        }
    }
}
