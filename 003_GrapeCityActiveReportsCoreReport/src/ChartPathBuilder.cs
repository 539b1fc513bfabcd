/*
 * Builds chart outline paths: from a path expression string, from a ready list of commands, or as
 * a rectangle, a circular arc or a donut segment. Each shape method collects move, line, arc and
 * close commands from the shared PathCommandBuilder instance in drawing order, then hands the list
 * to _buildPath through the shared static instance, which wraps it in a CommandPath. The arc and
 * donut methods treat a sweep at or near a full turn the same way: they cut it to TwoPi minus
 * FullCircleTolerance and let a close command or a second ring finish the circle.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartPathBuilder : IPathFactory
    {
        /// <summary>
        /// Shared instance; the shape methods call _buildPath through it rather than through this.
        /// </summary>
        public static readonly IPathFactory _defaultPathBuilder = new ChartPathBuilder();

        /// <summary>
        /// Both the band around TwoPi within which a sweep counts as a full circle and the amount
        /// the sweep is cut back by when it does.
        /// </summary>
        private static readonly double FullCircleTolerance = ChartDataLoader.GetDoubleValue(70);

        /// <summary>
        /// Yields null when the expression is null or parses to no commands; otherwise the path
        /// keeps the raw string, and the commands parsed by the check are discarded.
        /// </summary>
        public IPath _buildPathFromExpression(string expression)
        {
            return HasPathCommands(expression) ? (IPath) new ExpressionPath(expression) : (IPath) null;
        }

        /// <summary>
        /// The list, null included, goes to CommandPath as given.
        /// </summary>
        public IPath _buildPath(List<IPathCommand> aValues = null)
        {
            return (IPath) new CommandPath(aValues);
        }

        /// <summary>
        /// Traces the corners in argument order; the close command draws the last edge from
        /// bottomLeft back to topLeft. The points are not checked to form a rectangle.
        /// </summary>
        public IPath _buildRectangle(IPoint topLeft, IPoint topRight, IPoint bottomRight, IPoint bottomLeft)
        {
            IPathCommandBuilder commandBuilder = PathCommandBuilder._defaultPathCommandBuilder;
            List<IPathCommand> pathValues = new List<IPathCommand>();
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildMoveToPathCommand(topLeft.X, topLeft.Y, false, 0.0, 0.0) });
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildLineToPathCommand(topRight.X, topRight.Y, false, 0.0, 0.0) });
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildLineToPathCommand(bottomRight.X, bottomRight.Y, false, 0.0, 0.0) });
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildLineToPathCommand(bottomLeft.X, bottomLeft.Y, false, 0.0, 0.0) });
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildClosePathCommand() });
            return _defaultPathBuilder._buildPath(pathValues);
        }

        public IPath _buildArc(double centerX, double centerY, double radius, double startAngleInRad, double sweepAngleInRad)
        {
            bool isFullCircle = false;
            // Sweeps past a full turn, or within the tolerance of it on either side, become TwoPi
            // minus the tolerance; the arc then stops short of its start and the close command
            // joins the gap.
            if (sweepAngleInRad >= MathHelpers.TwoPi || MathHelper.abs(new double?(sweepAngleInRad - MathHelpers.TwoPi)) <= FullCircleTolerance)
            {
                isFullCircle = true;
                sweepAngleInRad = MathHelpers.TwoPi - FullCircleTolerance;
            }
            IPathCommandBuilder commandBuilder = PathCommandBuilder._defaultPathCommandBuilder;
            List<IPathCommand> pathValues = new List<IPathCommand>();
            // The move puts the pen on the circle at the start angle so the arc command begins
            // where the pen already is.
            double startX = centerX + radius * MathHelper.cos(startAngleInRad);
            double startY = centerY + radius * MathHelper.sin(new double?(startAngleInRad));
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildMoveToPathCommand(startX, startY, false, 0.0, 0.0) });
            double arcRadius = radius;
            // Direction flag: 1 for a negative sweep, 0 otherwise.
            int anticlockwise = sweepAngleInRad < 0.0 ? 1 : 0;
            // With a zero radius no arc is added, leaving only the move, plus a close for a full
            // circle.
            if (arcRadius != 0.0)
            {
                ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildCanvasArcToPathCommand(arcRadius, arcRadius, 0.0, centerX, centerY, startAngleInRad, sweepAngleInRad, anticlockwise) });
            }
            if (isFullCircle)
            {
                ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildClosePathCommand() });
            }
            return _defaultPathBuilder._buildPath(pathValues);
        }

        /// <summary>
        /// Goes along the inner arc from start to end, across to the outer radius at the end angle,
        /// back along the outer arc with the negated sweep, then closes. Example: centre (0,0),
        /// inner 10, outer 20, start 0, sweep π/2: move to (10,0), inner arc to (0,10), line to
        /// (0,20), outer arc back to (20,0), close to (10,0).
        /// </summary>
        public IPath _buildDonutSegment(double x, double y, double innerRadius, double outerRadius, double startAngleInRad, double sweepAngleInRad)
        {
            bool isFullCircle = false;
            if (sweepAngleInRad >= MathHelpers.TwoPi || MathHelper.abs(new double?(sweepAngleInRad - MathHelpers.TwoPi)) <= FullCircleTolerance)
            {
                isFullCircle = true;
                sweepAngleInRad = MathHelpers.TwoPi - FullCircleTolerance;
            }
            // Taken after any full-circle cut so the outer arc starts where the inner one ended.
            double endAngle = startAngleInRad + sweepAngleInRad;
            List<IPathCommand> pathValues = new List<IPathCommand>();
            IPathCommandBuilder commandBuilder = PathCommandBuilder._defaultPathCommandBuilder;
            Point2D start = new Point2D(x, y);
            start.X += innerRadius * MathHelper.cos(startAngleInRad);
            start.Y += innerRadius * MathHelper.sin(new double?(startAngleInRad));
            ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildMoveToPathCommand(start.X, start.Y, false, 0.0, 0.0) });
            double firstRadius = innerRadius;
            int firstAnticlockwise = sweepAngleInRad < 0.0 ? 1 : 0;
            if (firstRadius != 0.0)
            {
                ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildCanvasArcToPathCommand(firstRadius, firstRadius, 0.0, x, y, startAngleInRad, sweepAngleInRad, firstAnticlockwise) });
            }
            // Equal radii give a single arc, closed only for a full circle.
            if (innerRadius != outerRadius)
            {
                Point2D end = new Point2D(x, y);
                end.X += outerRadius * MathHelper.cos(endAngle);
                end.Y += outerRadius * MathHelper.sin(new double?(endAngle));
                // For a full ring a move replaces the line and no close follows, so the two
                // circles stay separate with no radial seam between them.
                if (isFullCircle)
                {
                    ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildMoveToPathCommand(end.X, end.Y, false, 0.0, 0.0) });
                }
                else
                {
                    ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildLineToPathCommand(end.X, end.Y, false, 0.0, 0.0) });
                }
                double secondRadius = outerRadius;
                // Opposite flag to the inner arc because this arc runs backwards: a positive sweep
                // gives 1.
                int secondAnticlockwise = -sweepAngleInRad < 0.0 ? 1 : 0;
                if (secondRadius != 0.0)
                {
                    ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildCanvasArcToPathCommand(secondRadius, secondRadius, 0.0, x, y, endAngle, -sweepAngleInRad, secondAnticlockwise) });
                }
                if (!isFullCircle)
                {
                    ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildClosePathCommand() });
                }
            }
            else if (isFullCircle)
            {
                ArrayExtensions.Push(pathValues, new IPathCommand[] { commandBuilder._buildClosePathCommand() });
            }
            return _defaultPathBuilder._buildPath(pathValues);
        }

        private bool HasPathCommands(string expression)
        {
            if (expression == null)
            {
                return false;
            }
            // Parses only to test for commands; a null result and an empty list both count as
            // none.
            List<IPathCommand> commands = PathCommandBuilder._defaultPathCommandBuilder._buildPathCommands(expression);
            return commands != null && commands.Count != 0;
        }
    }
}
