/*
 * Draws an arrow-shaped annotation between the start and end points that come from
 * _getLineTransformInfo, and reports the box it covers. OnRenderOverlay passes endOffset to
 * _buildLinePathBuilder, which builds a closed path of one straight edge and two quadratic curves.
 * _getBoundingRectangle rebuilds the path's outer points from the same line and takes their
 * extents. Neither method does anything when the line is missing, either point is null, or both
 * points are equal.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ArrowAnnotation : AnnotationOverlayBase2
    {
        /// <summary>
        /// Half-width of the arrow's base, used as the distance of the side and back points from
        /// the start point. It is 36 while unset.
        /// </summary>
        public double width
        {
            get
            {
                if (_width == null) return 36;
                return _width.Value;
            }

            set
            {
                // NaN, zero and negative values are ignored, so the previous width (or the default
                // of 36) stays in effect.
                if (!DoubleHelper.isNaN(value) && value > 0)
                {
                    _width = value;
                }
            }
        }

        double? _width;

        public double? endOffset { get; set; }

        public ArrowAnnotation(double? width = null, double? endOffset = null)
        {
            if (width != null) this.width = width.Value;
            this.endOffset = endOffset;
        }

        /// <summary>
        /// Returns null for a zero-length line. Otherwise it returns a closed path: move to p1,
        /// straight line to p2, a quadratic curve through control point p3 to p4, then a smooth
        /// quadratic to p5, and close back to p1.
        /// </summary>
        IPath _buildLinePathBuilder(IPoint start, IPoint end, double? defaultLineWidth)
        {
            var p = new Vector2D2(end.X - start.X, end.Y - start.Y);

            // A null or zero end offset becomes 6 here. _getBoundingRectangle uses 36 for the same
            // case, so the two defaults differ.
            if (defaultLineWidth == null || defaultLineWidth == 0)
            {
                defaultLineWidth = 6;
            }

            // Equal points give a zero direction vector, so no shape is built.
            if (start.equalsWith(end))
            {
                return null;
            }

            // Swapping the components and negating one gives a vector perpendicular to the line
            // direction, used to place the two side points.
            var forward = new Vector2D2(p.Y, -p.X);

            double linewidth = this.width;

            IPathCommandBuilder pathCommandBuilder = PathCommandBuilder._defaultPathCommandBuilder;

            List<IPathCommand> pathBuilder = new List<IPathCommand>();

            // p1 sits back from the end along the reversed direction by the end offset. p2 and p5
            // lie on either side of the start, and p4 lies behind it, all at the base width. p3 is
            // only the control point of the first curve.
            IPoint p1 = Vector2D2.endPoint(end, p.reverse(), defaultLineWidth.Value);
            IPoint p2 = Vector2D2.endPoint(start, forward, linewidth);
            IPoint p3 = Vector2D2.endPoint(p2, p.reverse(), linewidth);
            IPoint p4 = Vector2D2.endPoint(start, p.reverse(), linewidth);
            IPoint p5 = Vector2D2.endPoint(start, forward.reverse(), linewidth);

            ArrayExtensions.Push<IPathCommand>(pathBuilder, new IPathCommand[] { pathCommandBuilder._buildMoveToPathCommand(p1.X, p1.Y, false, 0, 0) });
            ArrayExtensions.Push<IPathCommand>(pathBuilder, new IPathCommand[] { pathCommandBuilder._buildLineToPathCommand(p2.X, p2.Y, false, 0, 0) });

            IQuadraticCommand pathCommand = pathCommandBuilder._buildQuadraticCurveToPathCommand(p3.X, p3.Y, p4.X, p4.Y, false, 0, 0);
            ArrayExtensions.Push<IPathCommand>(pathBuilder, new IPathCommand[] { pathCommand });

            // The smooth curve reflects the previous quadratic's control point about the current
            // pen position, which PathGeometry reads from the commands pushed so far. For this
            // reason the quadratic must be pushed before this command.
            ArrayExtensions.Push<IPathCommand>(pathBuilder, new IPathCommand[] { pathCommandBuilder._buildSmoothQuadraticCurveToPathCommand(p5.X, p5.Y, pathCommand, PathGeometry._getPathCommandsCurrentX(pathBuilder), PathGeometry._getPathCommandsCurrentY(pathBuilder), false) });
            ArrayExtensions.Push<IPathCommand>(pathBuilder, new IPathCommand[] { pathCommandBuilder._buildClosePathCommand() });

            return ChartPathBuilder._defaultPathBuilder._buildPath(pathBuilder);
        }

        protected override void OnRenderOverlay(IRenderSurface context, IRenderState state)
        {
            var linePathInfoView = this._getLineTransformInfo();

            if (linePathInfoView == null)
            {
                return;
            }

            var start = linePathInfoView._getStart();
            var end = linePathInfoView._getEnd();

            // Drawing is skipped when either point is missing or the path is null.
            if (start != null && end != null)
            {
                var path = _buildLinePathBuilder(start, end, this.endOffset);
                if (path != null)
                    context.drawPath(path, default(PathFillType), default(LineCap), default(LineJoin), null, null);
            }
        }

        public override IRectangle _getBoundingRectangle()
        {
            var lineTransformInfo = this._getLineTransformInfo();
            if (lineTransformInfo != null)
            {
                var start = lineTransformInfo._getStart();
                var end = lineTransformInfo._getEnd();
                if (start != null && end != null)
                {
                    // Uses the same points as the path, except the curve control point, so the box
                    // covers the drawn shape's vertices. A null or zero offset becomes 36 here.
                    double endOffset = this.endOffset != null && this.endOffset.Value != 0 ? this.endOffset.Value : 36;

                    if (start.equalsWith(end))
                    {
                        return null;
                    }

                    var LengthAngle = new Vector2D2(end.X - start.X, end.Y - start.Y);
                    var AngleVerticalDirection = new Vector2D2(LengthAngle.Y, -LengthAngle.X);

                    double linewidth = this.width;

                    var pointArray = new List<IPoint> { Vector2D2.endPoint(end, LengthAngle.reverse(), endOffset), Vector2D2.endPoint(start, AngleVerticalDirection, linewidth), Vector2D2.endPoint(start, LengthAngle.reverse(), linewidth), Vector2D2.endPoint(start, AngleVerticalDirection.reverse(), linewidth) };
                    var pointTArray = ArrayExtensions.Map<double, IPoint>(pointArray, point => point.X);
                    var pointTArray1 = ArrayExtensions.Map<double, IPoint>(pointArray, point => point.Y);
                    // The rectangle's origin is the minimum X and Y of the four points, and its
                    // size is the spread between the minimum and maximum of each.
                    var x = MathHelper.min(ArrayExtensions.toArray<double>(pointTArray));
                    var y = MathHelper.min(ArrayExtensions.toArray<double>(pointTArray1));
                    var width = MathHelper.max(ArrayExtensions.toArray<double>(pointTArray)) - x;
                    var height = MathHelper.max(ArrayExtensions.toArray<double>(pointTArray1)) - y;

                    return new Rectangle(x,y,width,height);
                }
            }
            return null;
        }
    }
}
