/*
 * Turns rectangles, rounded rectangles, rounded ring segments, polygons and circular arcs into
 * IPath objects, and samples paths back into point series. Each builder collects commands from
 * PathCommandBuilder._defaultPathCommandBuilder into a list and passes the list to
 * ChartPathBuilder._defaultPathBuilder._buildPath. The two rounded builders return null instead of
 * a path when there is nothing to round. _createPtsFromPath first gives every command a weight,
 * then lets Interpolation split the requested point count across the commands. It then walks the
 * commands, tracking the current point and the subpath start, and samples each segment with its
 * share.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds only static methods and keeps no state, so calls may come in any order.
    /// </summary>
    internal class ChartShapeBuilder
    {
        /// <summary>
        /// Traces the rectangle clockwise from just right of its top-left corner. Each corner is a
        /// straight edge that stops short of the corner, then a quadratic curve whose control point
        /// is the sharp corner itself.
        /// </summary>
        public static IPath _buildRectangleWithBorderRadius(double startX, double startY, double width, double height, ICornerRadius borderRadius)
        {
            double leftTopX, leftTopY, rightTopX, rightTopY, rightBottomX, rightBottomY, leftBottomX, leftBottomY;
            // Null means "draw no rounded path". A zero width or height also ends here, before any
            // ratio is derived from these sizes.
            if (borderRadius == null || width == 0 || height == 0) return null;
            // The path is built only when at least one of the horizontal or vertical radius sets
            // is non-empty.
            if (BorderRadiusHelper._isValueEmpty(borderRadius.horizontalRadius) && BorderRadiusHelper._isValueEmpty(borderRadius.verticalRadius)) return null;
            // One ratio, derived from both sides, scales every corner value. The helper works out
            // what it is.
            double ratio = BorderRadiusHelper._ratioOfConvertPercentageToPixel(borderRadius, width, height);
            // X offsets are measured against the width and Y offsets against the height. A null
            // radius set gives 0 for all four of its offsets, so those corners come out square on
            // that axis.
            leftTopX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.topLeft, width, ratio);
            leftTopY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.topLeft, height, ratio);
            rightTopX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.topRight, width, ratio);
            rightTopY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.topRight, height, ratio);
            rightBottomX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.bottomRight, width, ratio);
            rightBottomY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.bottomRight, height, ratio);
            leftBottomX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.bottomLeft, width, ratio);
            leftBottomY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.bottomLeft, height, ratio);
            var builder = PathCommandBuilder._defaultPathCommandBuilder;
            var cmds = new List<IPathCommand>();
            // Example: at (0,0) with size 100x50 and every corner resolving to 10, the path runs
            // (10,0) → (90,0) → curve to (100,10) → (100,40) → curve to (90,50) → (10,50) → curve
            // to (0,40) → (0,10) → curve back to (10,0).
            cmds.Add(builder._buildMoveToPathCommand(startX + leftTopX, startY, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startX + width - rightTopX, startY, false, 0, 0));
            cmds.Add(builder._buildQuadraticCurveToPathCommand(startX + width, startY, startX + width, startY + rightTopY, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startX + width, startY + height - rightBottomY, false, 0, 0));
            cmds.Add(builder._buildQuadraticCurveToPathCommand(startX + width, startY + height, startX + width - rightBottomX, startY + height, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startX + leftBottomX, startY + height, false, 0, 0));
            cmds.Add(builder._buildQuadraticCurveToPathCommand(startX, startY + height, startX, startY + height - leftBottomY, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startX, startY + leftTopY, false, 0, 0));
            // The last curve ends exactly on the move-to point, so the close command adds no
            // visible segment.
            cmds.Add(builder._buildQuadraticCurveToPathCommand(startX, startY, startX + leftTopX, startY, false, 0, 0));
            cmds.Add(builder._buildClosePathCommand());
            return ChartPathBuilder._defaultPathBuilder._buildPath(cmds);
        }

        /// <summary>
        /// Builds a ring sector between innerRadius and outerRadius, from startAngle through
        /// startAngle + sweepAngle in radians, with rounded corners. Horizontal radii run across
        /// the ring, along the thickness. Vertical radii run along the arc. Returns null when there
        /// is nothing to round.
        /// </summary>
        public static IPath _buildDonutSegmentWithBorderRadius(double centerX, double centerY, double outerRadius, double innerRadius, double startAngle, double sweepAngle, ICornerRadius borderRadius)
        {
            // Arc length is measured on the middle circle. Example: outer 100, inner 50 and a
            // sweep of π/2 give midRadius 75, arcLength ≈ 117.81 and thickness 50.
            double midRadius = (outerRadius + innerRadius) / 2;
            double arcLength = midRadius * sweepAngle;
            double thickness = outerRadius - innerRadius;

            // A zero sweep or zero thickness leaves no segment to round, and would also zero the
            // sizes the ratio is derived from.
            if (borderRadius == null || thickness == 0 || arcLength == 0) return null;

            if (BorderRadiusHelper._isValueEmpty(borderRadius.horizontalRadius) && BorderRadiusHelper._isValueEmpty(borderRadius.verticalRadius)) return null;
            double ratio = BorderRadiusHelper._ratioOfConvertPercentageToPixel(borderRadius, thickness, arcLength);

            // The corners map as follows: leftTop is outer at the end angle, rightTop is inner at
            // the end angle, rightBottom is inner at the start angle, and leftBottom is outer at
            // the start angle.
            double leftTopX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.topLeft, thickness, ratio);
            double leftTopY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.topLeft, arcLength, ratio);
            double rightTopX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.topRight, thickness, ratio);
            double rightTopY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.topRight, arcLength, ratio);
            double rightBottomX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.bottomRight, thickness, ratio);
            double rightBottomY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.bottomRight, arcLength, ratio);
            double leftBottomX = borderRadius.horizontalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.horizontalRadius.bottomLeft, thickness, ratio);
            double leftBottomY = borderRadius.verticalRadius is null ? 0 : BorderRadiusHelper._getCssPixelValueWithRatio(borderRadius.verticalRadius.bottomLeft, arcLength, ratio);

            // Each vertical radius is a length along the arc. Dividing it by midRadius turns it
            // into an angle, and the same angle is used on both the inner and the outer circle.
            double endAngle = startAngle + sweepAngle;
            // With the example above and every corner at 10, the outer arc runs from 10/75 ≈ 0.133
            // rad to (117.81 − 10)/75 ≈ 1.437 rad.
            double outerArcEndAngle = startAngle + (arcLength - leftTopY) / midRadius;
            double innerArcStartAngle = startAngle + (arcLength - rightTopY) / midRadius;
            double outerArcStartAngle = startAngle + leftBottomY / midRadius;
            double innerArcEndAngle = startAngle + rightBottomY / midRadius;

            var builder = PathCommandBuilder._defaultPathCommandBuilder;
            var cmds = new List<IPathCommand>();

            // The path starts on the end edge, leftTopX in from the outer circle. The closing
            // curve returns to this same point.
            var beginPoint = new Point2D(centerX, centerY);
            beginPoint.X += (outerRadius - leftTopX) * Math.Cos(endAngle);
            beginPoint.Y += (outerRadius - leftTopX) * Math.Sin(endAngle);
            cmds.Add(builder._buildMoveToPathCommand(beginPoint.X, beginPoint.Y, false, 0, 0));

            // The end edge runs straight inward and stops rightTopX short of the inner circle.
            var innerCornerStart = new Point2D(centerX, centerY);
            innerCornerStart.X += (innerRadius + rightTopX) * Math.Cos(endAngle);
            innerCornerStart.Y += (innerRadius + rightTopX) * Math.Sin(endAngle);
            cmds.Add(builder._buildLineToPathCommand(innerCornerStart.X, innerCornerStart.Y, false, 0, 0));

            var innerCornerControl = new Point2D(centerX, centerY);
            innerCornerControl.X += innerRadius * Math.Cos(endAngle);
            innerCornerControl.Y += innerRadius * Math.Sin(endAngle);

            var innerArcBegin = new Point2D(centerX, centerY);
            innerArcBegin.X += innerRadius * Math.Cos(innerArcStartAngle);
            innerArcBegin.Y += innerRadius * Math.Sin(innerArcStartAngle);
            // This curve turns the inner end corner. Its control point is the sharp corner on the
            // inner circle.
            cmds.Add(builder._buildQuadraticCurveToPathCommand(innerCornerControl.X, innerCornerControl.Y, innerArcBegin.X, innerArcBegin.Y, false, 0, 0));

            // With a zero inner radius there is no inner arc, and the corner curves meet at the
            // center.
            if (innerRadius != 0)
            {
                double innerSweepAngle = innerArcEndAngle - innerArcStartAngle;
                // The inner arc runs from the end side back toward the start side, so its sweep is
                // normally negative. The flag is 1 in that case.
                int innerCounterclockwise = innerSweepAngle < 0 ? 1 : 0;
                cmds.Add(builder._buildCanvasArcToPathCommand(innerRadius, innerRadius, 0, centerX, centerY, innerArcStartAngle, innerSweepAngle, innerCounterclockwise));
            }

            var startInnerControl = new Point2D(centerX, centerY);
            startInnerControl.X += innerRadius * Math.Cos(startAngle);
            startInnerControl.Y += innerRadius * Math.Sin(startAngle);

            var startInnerEnd = new Point2D(centerX, centerY);
            startInnerEnd.X += (innerRadius + rightBottomX) * Math.Cos(startAngle);
            startInnerEnd.Y += (innerRadius + rightBottomX) * Math.Sin(startAngle);
            // This curve turns the inner start corner and leaves the path rightBottomX out from
            // the inner circle on the start edge.
            cmds.Add(builder._buildQuadraticCurveToPathCommand(startInnerControl.X, startInnerControl.Y, startInnerEnd.X, startInnerEnd.Y, false, 0, 0));

            var startOuterCorner = new Point2D(centerX, centerY);
            startOuterCorner.X += (outerRadius - leftBottomX) * Math.Cos(startAngle);
            startOuterCorner.Y += (outerRadius - leftBottomX) * Math.Sin(startAngle);
            // The start edge runs straight outward and stops leftBottomX short of the outer
            // circle.
            cmds.Add(builder._buildLineToPathCommand(startOuterCorner.X, startOuterCorner.Y, false, 0, 0));

            var startOuterControl = new Point2D(centerX, centerY);
            startOuterControl.X += outerRadius * Math.Cos(startAngle);
            startOuterControl.Y += outerRadius * Math.Sin(startAngle);

            var outerArcBegin = new Point2D(centerX, centerY);
            outerArcBegin.X += outerRadius * Math.Cos(outerArcStartAngle);
            outerArcBegin.Y += outerRadius * Math.Sin(outerArcStartAngle);
            // This curve turns the outer start corner onto the outer circle at outerArcStartAngle.
            cmds.Add(builder._buildQuadraticCurveToPathCommand(startOuterControl.X, startOuterControl.Y, outerArcBegin.X, outerArcBegin.Y, false, 0, 0));

            // Here the outer sweep is normally positive, so the arc runs from the start side
            // toward the end side.
            if (outerRadius != 0)
            {
                double outerSweepAngle = outerArcEndAngle - outerArcStartAngle;
                int outerCounterclockwise = outerSweepAngle < 0 ? 1 : 0;
                cmds.Add(builder._buildCanvasArcToPathCommand(outerRadius, outerRadius, 0, centerX, centerY, outerArcStartAngle, outerSweepAngle, outerCounterclockwise));
            }

            var endOuterControl = new Point2D(centerX, centerY);
            endOuterControl.X += outerRadius * Math.Cos(endAngle);
            endOuterControl.Y += outerRadius * Math.Sin(endAngle);
            // The final curve uses the outer end corner as its control point and lands back on
            // beginPoint.
            cmds.Add(builder._buildQuadraticCurveToPathCommand(endOuterControl.X, endOuterControl.Y, beginPoint.X, beginPoint.Y, false, 0, 0));
            cmds.Add(builder._buildClosePathCommand());
            return ChartPathBuilder._defaultPathBuilder._buildPath(cmds);
        }

        /// <summary>
        /// Builds an axis-aligned rectangle around shape.center, using only the center and size.
        /// Example: center (50,20) and size 40x10 give the corners (30,15), (70,15), (70,25) and
        /// (30,25).
        /// </summary>
        public static IPath _buildRectangleShape(IRotatedRectShape shape)
        {
            var startx = shape.center.X - shape.Size.width / 2;
            var starty = shape.center.Y - shape.Size.height / 2;
            var width = shape.Size.width;
            var height = shape.Size.height;

            var builder = PathCommandBuilder._defaultPathCommandBuilder;
            var cmds = new List<IPathCommand>();

            cmds.Add(builder._buildMoveToPathCommand(startx, starty, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startx + width, starty, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startx + width, starty + height, false, 0, 0));
            cmds.Add(builder._buildLineToPathCommand(startx, starty + height, false, 0, 0));
            cmds.Add(builder._buildClosePathCommand());
            return ChartPathBuilder._defaultPathBuilder._buildPath(cmds);
        }

        /// <summary>
        /// Puts every polygon into one path as its own closed subpath. An empty list still produces
        /// a path, built from no commands.
        /// </summary>
        public static IPath _buildLineShapes(List<IPolygonShape> paths)
        {
            var builder = PathCommandBuilder._defaultPathCommandBuilder;
            var cmds = new List<IPathCommand>();
            // Each polygon starts with a move, so no line joins it to the previous one.
            foreach (var path in paths)
            {
                var points = path.points;
                for (int i = 0; i < points.Count; ++i)
                {
                    var point = points[i];
                    if (i == 0)
                    {
                        cmds.Add(builder._buildMoveToPathCommand(point.X, point.Y, false, 0, 0));
                    }
                    else
                    {
                        cmds.Add(builder._buildLineToPathCommand(point.X, point.Y, false, 0, 0));
                    }
                }

                // A polygon with no points adds no commands at all, not even a close.
                if (points.Count > 0)
                {
                    cmds.Add(builder._buildClosePathCommand());
                }
            }

            return ChartPathBuilder._defaultPathBuilder._buildPath(cmds);
        }

        /// <summary>
        /// Builds one closed outline from the shape's points. The first point is a move, each later
        /// point is a line, and a close follows whenever there is at least one point.
        /// </summary>
        public static IPath _buildPolygonShape(IPolylineShape shape)
        {
            var builder = PathCommandBuilder._defaultPathCommandBuilder;
            var cmds = new List<IPathCommand>();
            var points = shape.points;
            for (int i = 0; i < points.Count; ++i)
            {
                var point = points[i];
                if (i == 0)
                {
                    cmds.Add(builder._buildMoveToPathCommand(point.X, point.Y, false, 0, 0));
                }
                else
                {
                    cmds.Add(builder._buildLineToPathCommand(point.X, point.Y, false, 0, 0));
                }
            }

            if (points.Count > 0)
            {
                cmds.Add(builder._buildClosePathCommand());
            }

            return ChartPathBuilder._defaultPathBuilder._buildPath(cmds);
        }

        public static IPath _buildArcShape(IEllipticalArcShape shape)
        {
            // Only circular arcs, with equal radii, become arc geometry. Any ellipse falls through
            // to a path built from null.
            if (shape.xRadius == shape.yRadius)
            {
                return ChartPathBuilder._defaultPathBuilder._buildArc(shape.center.X, shape.center.Y, shape.xRadius, shape.startAngle, shape.sweepAngle);
            }

            return ChartPathBuilder._defaultPathBuilder._buildPath(null);
        }

        /// <summary>
        /// Samples a path into parallel X and Y lists. interpolability is the total point budget
        /// handed to the lerp-size split, and interpolabilities gives each command type its weight.
        /// </summary>
        public static IPointSeries _createPtsFromPath(IPath path, int interpolability, IValueStore<PathCommandType, double> interpolabilities)
        {
            var xs = new List<double>();
            var ys = new List<double>();
            var commands = path.commands;
            // Entry i of lerpSizes is read for command i, which is why the weight list adds
            // exactly one entry for each command type it recognises.
            var lerpSizes = _getLerpSizes(commands, interpolability, interpolabilities);
            // sx and sy are the current pen position. scx and scy are the start of the current
            // subpath, restored on close.
            double scx = 0, scy = 0, sx = 0, sy = 0;
            for (int i = 0; i < commands.Count; ++i)
            {
                var command = commands[i];
                var lerpSize = ArrayExtensions.Get(lerpSizes, i);
                // A move emits no samples. It only sets the pen and the subpath start.
                if (command is IMoveCommand)
                {
                    var m = command as IMoveCommand;
                    var x = m.X;
                    var y = m.Y;
                    scx = sx = x;
                    scy = sy = y;
                    continue;
                }
                if (command is ILineCommand)
                {
                    var l = command as ILineCommand;
                    var nx = l.X;
                    var ny = l.Y;
                    // Lines, cubic curves and quadratic curves are all sampled per axis. Each is
                    // split into two one-dimensional segments that go from the current point to
                    // the command's end point.
                    var l0 = new LerpSegment2(sx, nx);
                    var l1 = new LerpSegment2(sy, ny);
                    ArrayExtensions.Push(xs, ArrayExtensions.toArray(Interpolation._lerpBy(l0, lerpSize)));
                    ArrayExtensions.Push(ys, ArrayExtensions.toArray(Interpolation._lerpBy(l1, lerpSize)));
                    sx = nx;
                    sy = ny;
                    continue;
                }
                if (command is ICurveCommand)
                {
                    var c = command as ICurveCommand;
                    var cp1x = c.ControlPoint1X;
                    var cp1y = c.ControlPoint1Y;
                    var cp2x = c.ControlPoint2X;
                    var cp2y = c.ControlPoint2Y;
                    var nx = c.X;
                    var ny = c.Y;
                    var x0 = new CubicSegment(sx, cp1x, cp2x, nx);
                    var y0 = new CubicSegment(sy, cp1y, cp2y, ny);
                    ArrayExtensions.Push(xs, ArrayExtensions.toArray(Interpolation._lerpBy(x0, lerpSize)));
                    ArrayExtensions.Push(ys, ArrayExtensions.toArray(Interpolation._lerpBy(y0, lerpSize)));
                    sx = nx;
                    sy = ny;
                    continue;
                }
                if (command is IQuadraticCommand)
                {
                    var q = command as IQuadraticCommand;
                    var cpx = q.ControlPointX;
                    var cpy = q.ControlPointY;
                    var nx = q.X;
                    var ny = q.Y;
                    var x0 = new QuadraticBezier(sx, cpx, nx);
                    var y0 = new QuadraticBezier(sy, cpy, ny);
                    ArrayExtensions.Push(xs, ArrayExtensions.toArray(Interpolation._lerpBy(x0, lerpSize)));
                    ArrayExtensions.Push(ys, ArrayExtensions.toArray(Interpolation._lerpBy(y0, lerpSize)));
                    sx = nx;
                    sy = ny;
                    continue;
                }
                if (command is IEllipticalCommand)
                {
                    // Elliptical commands are turned into center, radii and angles relative to the
                    // current point, so that they can be sampled by angle.
                    var a = PathGeometry._toCanvasArcPathCommand(command as IEllipticalCommand, sx, sy);
                    var cx = a.CenterX;
                    var cy = a.CenterY;
                    var rx = a.RadiusX;
                    var ry = a.RadiusY;
                    var counterclockwise = a.counterclockwise;
                    var startAngle = a.startAngle;
                    var sweepAngle = a.sweepAngle;
                    var endAngle = startAngle + sweepAngle;
                    var arcXs = new List<double>();
                    var arcYs = new List<double>();
                    // The arc is sampled into fresh lists. Any reversal for counterclockwise arcs
                    // then touches only this arc's samples before they are appended.
                    _subdivideArcWithLerpSize(lerpSize, arcXs, arcYs, cx, cy, rx, ry, startAngle, endAngle, counterclockwise);
                    xs = ArrayExtensions.concat(xs, arcXs);
                    ys = ArrayExtensions.concat(ys, arcYs);
                    // The pen moves to the command's own end point rather than the last sample, so
                    // the next segment starts exactly where this one ends.
                    sx = (double) PathGeometry._getCommandEndPointXCoordinate(command, null);
                    sy = (double) PathGeometry._getCommandEndPointYCoordinate(command, null);
                    continue;
                }
                // A close emits no samples for the closing edge. It only moves the pen back to the
                // subpath start.
                if (command is ClosePathCommand)
                {
                    sx = scx;
                    sy = scy;
                }
            }

            return new PointSeries2(xs, ys);
        }

        #region private members

        /// <summary>
        /// Turns per-command weights into per-command sample counts for a total of totalPoints.
        /// Interpolation._getAppropriateLerpSizes does the split.
        /// </summary>
        private static List<double> _getLerpSizes(List<IPathCommand> commands, int totalPoints, IValueStore<PathCommandType, double> interpolabilities)
        {
            var interpolibilities = _getInterpolabilityBetweenEachCommand(commands, interpolabilities);
            var result = Interpolation._getAppropriateLerpSizes(totalPoints, interpolibilities);
            return result;
        }

        /// <summary>
        /// Weights each command by the squared distance between its start and end points times its
        /// type's weight. Curves and arcs count by their chord only. Example: a line from (0,0) to
        /// (3,4) with weight 1 scores 25.
        /// </summary>
        private static List<double> _getInterpolabilityBetweenEachCommand(List<IPathCommand> commands, IValueStore<PathCommandType, double> interpolabilities)
        {
            var result = new List<double>();
            int n = commands.Count;
            double px = 0, py = 0, scx = 0, scy = 0;
            for (int i = 0; i < n; ++i)
            {
                var cmd = commands[i];
                // The type weight is looked up for every command, including moves and closes,
                // which then record 0.
                double interpolibility = interpolabilities._get(cmd.CommandType);
                if (cmd is IMoveCommand)
                {
                    var m = cmd as IMoveCommand;
                    double x = m.X, y = m.Y;
                    // A move has no extent, so it gets weight 0 and leaves no samples to the
                    // split.
                    result.Add(0);
                    px = scx = x;
                    py = scy = y;
                    continue;
                }
                if (cmd is ILineCommand)
                {
                    var l = cmd as ILineCommand;
                    double x = l.X, y = l.Y;
                    var segLen = Math.Pow(x - px, 2) + Math.Pow(y - py, 2);
                    result.Add(segLen * interpolibility);
                    px = x;
                    py = y;
                    continue;
                }
                if (cmd is ICurveCommand)
                {
                    var c = cmd as ICurveCommand;
                    var x = c.X;
                    var y = c.Y;
                    var curveLen = Math.Pow(x - px, 2) + Math.Pow(y - py, 2);
                    result.Add(curveLen * interpolibility);
                    px = x;
                    py = y;
                    continue;
                }
                if (cmd is IQuadraticCommand)
                {
                    var q = cmd as IQuadraticCommand;
                    var x = q.X;
                    var y = q.Y;
                    var curveLen = Math.Pow(x - px, 2) + Math.Pow(y - py, 2);
                    result.Add(curveLen * interpolibility);
                    px = x;
                    py = y;
                    continue;
                }
                if (cmd is IArcToCommand)
                {
                    var arcTo = cmd as IArcToCommand;
                    var x = arcTo.X;
                    var y = arcTo.Y;
                    var arcLen = Math.Pow(x - px, 2) + Math.Pow(y - py, 2);
                    result.Add(arcLen * interpolibility);
                    px = x;
                    py = y;
                    continue;
                }
                // A center-based arc has no explicit end point, so the end is computed from its
                // center, radii and end angle.
                if (cmd is IArcCommand)
                {
                    var arc = cmd as IArcCommand;
                    var cx = arc.CenterX;
                    var cy = arc.CenterY;
                    var rx = arc.RadiusX;
                    var ry = arc.RadiusY;
                    var endAngle = arc.startAngle + arc.sweepAngle;
                    var x = cx + rx * Math.Cos(endAngle);
                    var y = cy + ry * Math.Sin(endAngle);
                    var arcLen = Math.Pow(x - px, 2) + Math.Pow(y - py, 2);
                    result.Add(arcLen * interpolibility);
                    px = x;
                    py = y;
                    continue;
                }
                // A close records 0 and resets the position to the subpath start, matching what
                // _createPtsFromPath does.
                if (cmd is ClosePathCommand)
                {
                    result.Add(0);
                    px = scx;
                    py = scy;
                }
            }

            return result;
        }

        /// <summary>
        /// Appends points on the ellipse around (cx, cy) with radii rx and ry. A counterclockwise
        /// value of 0 means start to end, and 1 means the samples are reversed at the end. The
        /// exact end point is always added.
        /// </summary>
        private static void _subdivideArcWithLerpSize(double lerpSize, List<double> xs, List<double> ys, double cx, double cy, double rx, double ry, double startAngle, double endAngle, double counterclockwise)
        {
            // A lerp size below 1 adds nothing, not even the end point.
            if (lerpSize < 1) return;
            // One sample is kept back for the exact end point appended after the loop.
            lerpSize--;
            // Sampling always walks upward from minAngle to maxAngle. For counterclockwise arcs
            // the two angles swap, and the list is reversed afterwards.
            var minAngle = counterclockwise == 0 ? startAngle : endAngle;
            var maxAngle = counterclockwise == 0 ? endAngle : startAngle;
            // The step divides the span by half the remaining lerp size. Example: start 0, end π,
            // lerp size 9 gives 8 and then a step of π/4.
            double delta = Math.Abs(maxAngle - minAngle) / (lerpSize / 2);
            // If the step is too small to change minAngle in floating point, the loop would never
            // advance. Multiplying by 36 until it does keeps the loop moving.
            if (delta != 0)
            {
                while (minAngle + delta == minAngle) delta *= 36;
            }

            // Stopping within 0.0075 rad of maxAngle avoids a near-duplicate of the end point
            // appended below. In the example, the samples are 0, π/4, π/2 and 3π/4, and then the
            // end point at π makes 5 points.
            double stopEps = 0.0075;
            for (var theta = minAngle; theta < maxAngle; theta += delta)
            {
                if (Math.Abs(theta - maxAngle) < stopEps)
                {
                    break;
                }

                double cos = Math.Cos(theta);
                var sin = Math.Sin(theta);
                double x = cos * rx + cx;
                double y = sin * ry + cy;
                xs.Add(x);
                ys.Add(y);
            }

            // The end point is computed from maxAngle directly, so the arc always finishes exactly
            // on its boundary angle, whatever the step accumulated.
            double endX = cx + rx * Math.Cos(maxAngle);
            double endY = cy + ry * Math.Sin(maxAngle);
            xs.Add(endX);
            ys.Add(endY);
            // Reversing restores the order from the arc's start angle toward its end angle for
            // counterclockwise arcs. A single point needs no reversal.
            if (counterclockwise == 1 && xs.Count > 1 && ys.Count > 1)
            {
                xs.Reverse();
                ys.Reverse();
            }
        }

        #endregion
    }
}
