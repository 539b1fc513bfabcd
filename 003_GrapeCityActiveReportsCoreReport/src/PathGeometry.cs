/*
 * Serializes chart path commands into SVG-style path strings, tracks the current pen position, and
 * converts elliptical arcs between endpoint form (radii, rotation, flags, end point) and center
 * form (center, start and sweep angles). The end-point helpers read where one command leaves the
 * pen. The current-position helpers apply them to a list's last command and fall back to the
 * latest move command. CommandPath holds a command list, while ExpressionPath holds a path string
 * and parses it into commands on first read. Point2D is a mutable point with checked setters, and
 * PointComparers holds shared equality comparers for points and point lists.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PathGeometry
    {
        /// <summary>
        /// Returns the X where command a ends, read directly for move, line, curve, quadratic and
        /// arc-to commands. For a center-form arc it computes CenterX + RadiusX·cos(startAngle +
        /// sweepAngle), so center 10, radius 5, start 0 and sweep π give 10 + 5·(−1) = 5. Null, or
        /// any other command type such as a close path, yields the fallback b, which defaults to
        /// null.
        /// </summary>
        public static double? _getCommandEndPointXCoordinate(IPathCommand a, double? b = default)
        {
            // A null command has no end point, so the caller's fallback is returned.
            if ((a == null ? 0 : 1) == 0)
                return b;
            if (a is IMoveCommand)
                return new double?((a as IMoveCommand).X);
            if (a is ILineCommand)
                return new double?((a as ILineCommand).X);
            if (a is ICurveCommand)
                return new double?((a as ICurveCommand).X);
            if (a is IQuadraticCommand)
                return new double?((a as IQuadraticCommand).X);
            if (a is IArcToCommand)
                return new double?((a as IArcToCommand).X);
            if (a is IArcCommand)
            {
                var c = a as IArcCommand;
                return new double?(c.CenterX + c.RadiusX * MathHelper.cos(c.startAngle + c.sweepAngle));
            }
            return b;
        }
        /// <summary>
        /// Y counterpart of the X helper, using sin for center-form arcs: center Y 0, radius 4,
        /// start 0 and sweep π/2 give 0 + 4·1 = 4.
        /// </summary>
        public static double? _getCommandEndPointYCoordinate(IPathCommand a, double? b = default)
        {
            if ((a == null ? 0 : 1) == 0)
                return b;
            if (a is IMoveCommand)
                return new double?((a as IMoveCommand).Y);
            if (a is ILineCommand)
                return new double?((a as ILineCommand).Y);
            if (a is ICurveCommand)
                return new double?((a as ICurveCommand).Y);
            if (a is IQuadraticCommand)
                return new double?((a as IQuadraticCommand).Y);
            if (a is IArcToCommand)
                return new double?((a as IArcToCommand).Y);
            if (a is IArcCommand)
            {
                var c = a as IArcCommand;
                return new double?(c.CenterY + c.RadiusY * MathHelper.sin(c.startAngle + c.sweepAngle));
            }
            return b;
        }
        /// <summary>
        /// Scans backward so the most recent move command wins, since it opens the current
        /// sub-path. An empty list, or one with no move command, gives the origin (0, 0).
        /// </summary>
        public static IPoint _getSubPathStartPoint(List<IPathCommand> a)
        {
            for (var b = a.Count - 1; b >= 0; b--)
            {
                if (ArrayExtensions.Get(a, b) is IMoveCommand)
                {
                    var c = ArrayExtensions.Get(a, b) as IMoveCommand;
                    return new Point2D(c.X, c.Y);
                }
            }
            return new Point2D(0, 0);
        }
        /// <summary>
        /// Current pen X is the end of the last command. When the list is empty or the last command
        /// has no end point (for example a close path), it falls back to the X of the latest move
        /// command, where a closed sub-path returns the pen.
        /// </summary>
        public static double _getPathCommandsCurrentX(List<IPathCommand> a)
        {
            double? b;
            b = default;
            if (a != null && a.Count > 0)
                b = _getCommandEndPointXCoordinate(ArrayExtensions.Get(a, a.Count - 1));

            if (!b.HasValue)
                return _getSubPathStartPoint(a).X;
            return (double)b;
        }
        /// <summary>
        /// Y counterpart of the current-X helper, with the same fallback to the latest move command
        /// and then to 0.
        /// </summary>
        public static double _getPathCommandsCurrentY(List<IPathCommand> a)
        {
            double? b;
            b = default;
            if (a != null && a.Count > 0)
                b = _getCommandEndPointYCoordinate(ArrayExtensions.Get(a, a.Count - 1));

            if (!b.HasValue)
                return _getSubPathStartPoint(a).Y;
            return (double)b;
        }
        /// <summary>
        /// An expression path returns its stored string unchanged, ignoring b. Any other path is
        /// serialized from its commands, and b selects fixed-digit formatting.
        /// </summary>
        public static string _getPathExpression(IPath a, bool b = false)
        {
            if (a is IPathExpression)
                return (a as IPathExpression)._expression;
            return BuildPathExpression(a.commands, b);
        }
        /// <summary>
        /// Appends one SVG letter per command in list order (M, L, C, Q, A, Z), each followed by
        /// space-separated values. When b is false values use toString; when true they use toFixed
        /// with c digits. Command types that match no branch contribute nothing.
        /// </summary>
        static string BuildPathExpression(List<IPathCommand> a, bool b)
        {
            // Read once per call and used as the digit count for every toFixed value below.
            var c = ChartDataLoader.GetDoubleValue(28);
            var d = "";
            foreach (IPathCommand f in a)
            {
                if (f is IMoveCommand)
                {
                    var g = f as IMoveCommand;
                    var h = !b ? ValueFormatter2.toString(g.X) : ValueFormatter2.toFixed(g.X, c);
                    var i = !b ? ValueFormatter2.toString(g.Y) : ValueFormatter2.toFixed(g.Y, c);
                    d = d + ("M" + h + " " + i + " ");
                    continue;
                }
                if (f is ILineCommand)
                {
                    var j = f as ILineCommand;
                    var k = !b ? ValueFormatter2.toString(j.X) : ValueFormatter2.toFixed(j.X, c);
                    var l = !b ? ValueFormatter2.toString(j.Y) : ValueFormatter2.toFixed(j.Y, c);
                    d = d + ("L" + k + " " + l);
                    continue;
                }
                if (f is ICurveCommand)
                {
                    var m = f as ICurveCommand;
                    var n = !b ? ValueFormatter2.toString(m.ControlPoint1X) : ValueFormatter2.toFixed(m.ControlPoint1X, c);
                    var o = !b ? ValueFormatter2.toString(m.ControlPoint1Y) : ValueFormatter2.toFixed(m.ControlPoint1Y, c);
                    var p = !b ? ValueFormatter2.toString(m.ControlPoint2X) : ValueFormatter2.toFixed(m.ControlPoint2X, c);
                    var q = !b ? ValueFormatter2.toString(m.ControlPoint2Y) : ValueFormatter2.toFixed(m.ControlPoint2Y, c);
                    var r = !b ? ValueFormatter2.toString(m.X) : ValueFormatter2.toFixed(m.X, c);
                    var s = !b ? ValueFormatter2.toString(m.Y) : ValueFormatter2.toFixed(m.Y, c);
                    // Curve values are written as control point 1, control point 2, then the end
                    // point.
                    d = d + "C" + n + " " + o + " " + p + " " + q + " " + r + " " + s;
                    continue;
                }
                if (f is IQuadraticCommand)
                {
                    var t = f as IQuadraticCommand;
                    var u = !b ? ValueFormatter2.toString(t.ControlPointX) : ValueFormatter2.toFixed(t.ControlPointX, c);
                    var v = !b ? ValueFormatter2.toString(t.ControlPointY) : ValueFormatter2.toFixed(t.ControlPointY, c);
                    var w = !b ? ValueFormatter2.toString(t.X) : ValueFormatter2.toFixed(t.X, c);
                    var x = !b ? ValueFormatter2.toString(t.Y) : ValueFormatter2.toFixed(t.Y, c);
                    d = d + "Q" + u + " " + v + " " + w + " " + x + " ";
                    continue;
                }
                if (f is IArcToCommand)
                {
                    var y = f as IArcToCommand;
                    var z = !b ? ValueFormatter2.toString(y.RadiusX) : ValueFormatter2.toFixed(y.RadiusX, c);
                    var ad = !b ? ValueFormatter2.toString(y.RadiusY) : ValueFormatter2.toFixed(y.RadiusY, c);
                    var ae = !b ? ValueFormatter2.toString(y.rotation) : ValueFormatter2.toFixed(y.rotation, c);
                    var af = !b ? ValueFormatter2.toString(y.X) : ValueFormatter2.toFixed(y.X, c);
                    var ag = !b ? ValueFormatter2.toString(y.Y) : ValueFormatter2.toFixed(y.Y, c);
                    // Arc-to flags are written as their integer values.
                    d = d + "A" + z + " " + ad + " " + ae + " " + y.largeArcFlag.ToString() + " " + y.sweepFlag.ToString() + " " + af + " " + ag;
                    continue;
                }
                // Converts the center-form arc to SVG endpoint form inline, with the same rules as
                // _toSvgArcPathCommand. The end point lies on the radii at angle start + sweep,
                // large-arc is 1 when |sweep| > π, and the sweep flag is 0 only for a negative
                // sweep. A sweep of −3π/2 gives flags 1 and 0.
                if (f is IArcCommand)
                {
                    var ai = f as IArcCommand;
                    double aj = ai.CenterX;
                    double ak = ai.CenterY;
                    double al = ai.RadiusX;
                    double am = ai.RadiusY;
                    double an = ai.startAngle;
                    double ao = ai.sweepAngle;
                    double ap = an + ao;
                    double at = aj + al * MathHelper.cos(ap);
                    double ax = ak + am * MathHelper.sin(ap);
                    int aq = MathHelper.abs(ao) > MathHelper.PI ? 1 : 0;
                    int @as = ao < 0 ? 0 : 1;
                    var ay = !b ? ValueFormatter2.toString(al) : ValueFormatter2.toFixed(al, c);
                    var ba = !b ? ValueFormatter2.toString(am) : ValueFormatter2.toFixed(am, c);
                    var bb = !b ? ValueFormatter2.toString(at) : ValueFormatter2.toFixed(at, c);
                    var bc = !b ? ValueFormatter2.toString(ax) : ValueFormatter2.toFixed(ax, c);
                    var bd = !b ? ValueFormatter2.toString(ai.rotation) : ValueFormatter2.toFixed(ai.rotation, c);
                    d = d + "A" + ay + " " + ba + " " + bd + " " + aq.ToString() + " " + @as.ToString() + " " + bb + " " + bc;
                    continue;
                }
                // The close command is matched by its concrete class rather than an interface.
                if (f is ClosePathCommand)
                    d = d + "Z";
            }
            return d;
        }
        /// <summary>
        /// Converts an endpoint-form arc to center form using the SVG endpoint-to-center
        /// conversion. (b, c) is the arc's start point, normally the current pen position. A
        /// center-form arc is returned as is.
        /// </summary>
        public static IArcCommand _toCanvasArcPathCommand(IEllipticalCommand a, double b, double c)
        {
            if (a is IArcCommand)
                return a as IArcCommand;
            var ad = a as IArcToCommand;
            double d = ad.RadiusX;
            double e = ad.RadiusY;
            double f = ad.rotation;
            int g = ad.largeArcFlag;
            int h = ad.sweepFlag;
            double i = ad.X;
            double j = ad.Y;
            // k and l are half the chord from the end point to the start point, rotated by
            // −rotation into the ellipse's own axes.
            double k = MathHelper.cos(f) * (b - i) / 2 + MathHelper.sin(f) * (c - j) / 2;
            double l = -MathHelper.sin(f) * (b - i) / 2 + MathHelper.cos(f) * (c - j) / 2;
            // m > 1 means the radii are too small to span the chord, so both are scaled by √m
            // until the arc just fits. Start (0,0), end (4,0), radii 1 and rotation 0 give k = −2,
            // l = 0, m = 4, and radii become 2.
            double m = MathHelper.pow(k, 2) / MathHelper.pow(d, 2) + MathHelper.pow(l, 2) / MathHelper.pow(e, 2);
            if (m > 1)
            {
                d *= MathHelper.sqrt(m);
                e *= MathHelper.sqrt(m);
            }
            // n scales the center's offset from the chord midpoint. Its sign is negative when the
            // large-arc and sweep flags are equal, which picks one of the two candidate centers.
            // In the example above the radicand is 16 − 0 − 16 = 0, so n = 0.
            double n = (g == h ? -1 : 1) * MathHelper.sqrt((MathHelper.pow(d, 2) * MathHelper.pow(e, 2) - MathHelper.pow(d, 2) * MathHelper.pow(l, 2) - MathHelper.pow(e, 2) * MathHelper.pow(k, 2)) / (MathHelper.pow(d, 2) * MathHelper.pow(l, 2) + MathHelper.pow(e, 2) * MathHelper.pow(k, 2)));
            // After scaling, rounding can push the radicand slightly below zero and sqrt returns
            // NaN. Treating that as 0 puts the center at the chord midpoint.
            if (DoubleHelper.isNaN(n))
                n = 0;
            // (o, p) is the center in the ellipse's axes. The next steps rotate it back by the
            // rotation and shift it to the chord midpoint, giving center (2, 0) in the example.
            double o = n * d * l / e;
            double p = n * -e * k / d;
            double q = (b + i) / 2 + MathHelper.cos(f) * o - MathHelper.sin(f) * p;
            double r = (c + j) / 2 + MathHelper.sin(f) * o + MathHelper.cos(f) * p;
            // Start angle is the signed angle from the x-axis to the normalized start vector. In
            // the example that vector is (−1, 0), so the angle is π.
            double s = VectorAngle(new List<double>() { 1, 0 }, new List<double>() { (k - o) / d, (l - p) / e });
            var ai = new List<double>() { (k - o) / d, (l - p) / e };
            var t = new List<double>() { (-k - o) / d, (-l - p) / e };
            double u = VectorAngle(ai, t);
            // Rounding can put the cosine just outside [−1, 1], where acos returns NaN, so the
            // sweep is snapped to π or 0. In the example the vectors are (−1, 0) and (1, 0), the
            // cosine is −1, and the sweep is π.
            if (VectorCosine(ai, t) <= -1)
                u = MathHelper.PI;
            if (VectorCosine(ai, t) >= 1)
                u = 0;
            // The last constructor argument is 1 − sweepFlag, so flag 1 becomes 0 and flag 0
            // becomes 1.
            int v = 1 - h;
            return new EllipticalArcCommand(d, e, f, q, r, s, u, v);
        }
        /// <summary>
        /// Converts a center-form arc to endpoint form, returning an arc-to command unchanged.
        /// Center (0,0), radii 3, start 0 and sweep π/2 give end point (≈0, 3), large-arc 0 and
        /// sweep flag 1.
        /// </summary>
        public static IArcToCommand _toSvgArcPathCommand(IEllipticalCommand a)
        {
            if (a is IArcToCommand)
                return a as IArcToCommand;
            var q = a as IArcCommand;
            var b = q.CenterX;
            var c = q.CenterY;
            var d = q.RadiusX;
            var e = q.RadiusY;
            var f = q.rotation;
            var g = q.startAngle;
            var h = q.sweepAngle;
            int i = MathHelper.abs(h) > MathHelper.PI ? 1 : 0;
            int j = h < 0 ? 0 : 1;
            double k = b + d * MathHelper.cos(g + h);
            double l = c + e * MathHelper.sin(g + h);
            return new ArcToCommand(d, e, f, i, j, k, l);
        }
        /// <summary>
        /// acos of the cosine gives the unsigned angle in [0, π]. The sign is negative when the
        /// cross product a0·b1 − a1·b0 is below zero, meaning b lies clockwise of a in standard
        /// math axes.
        /// </summary>
        static double VectorAngle(List<double> a, List<double> b)
        {
            return ((ArrayExtensions.Get(a, 0) * ArrayExtensions.Get(b, 1) < ArrayExtensions.Get(a, 1) * ArrayExtensions.Get(b, 0) ? -1 : 1) * MathHelper.acos(VectorCosine(a, b)));
        }
        /// <summary>
        /// Dot product divided by both lengths. A zero-length vector makes the divisor zero.
        /// </summary>
        static double VectorCosine(List<double> a, List<double> b)
        {
            return (ArrayExtensions.Get(a, 0) * ArrayExtensions.Get(b, 0) + ArrayExtensions.Get(a, 1) * ArrayExtensions.Get(b, 1)) / (VectorLength(a) * VectorLength(b));
        }
        static double VectorLength(List<double> a)
        {
            return MathHelper.sqrt(MathHelper.pow(ArrayExtensions.Get(a, 0), 2) + MathHelper.pow(ArrayExtensions.Get(a, 1), 2));
        }
    }
    /// <summary>
    /// A null list is replaced by a new empty list. A given list is stored by reference, so later
    /// changes by the caller show through commands.
    /// </summary>
    internal class CommandPath : IPath, IValueEquatable<IPath>
    {
        protected List<IPathCommand> pathCommands;

        public CommandPath(List<IPathCommand> a = null)
        {
            pathCommands = (a != null ? a : new List<IPathCommand>());
        }

        /// <summary>
        /// Rebuilds the string on every read, using plain toString formatting.
        /// </summary>
        [Obsolete("The \"expression\" has been deprecated.")]
        public string expression
        {
            get
            {
                return PathGeometry._getPathExpression(this, false);
            }
        }
        public virtual List<IPathCommand> commands
        {
            get
            {
                return pathCommands;
            }
        }
        /// <summary>
        /// Same instance is equal. Any CommandPath, including an ExpressionPath, is compared
        /// element by element through the shared command-list comparer. An ExpressionPath argument
        /// is parsed via its overridden commands, and any other IPath is unequal.
        /// </summary>
        public virtual bool equalsWith(IPath a)
        {
            if (a == null)
            {
                return false;
            }
            if (this == a)
            {
                return true;
            }
            if (a is CommandPath)
            {
                return PathCommandComparers._pathCommandArrayEqualityComparer._equalsWith(this.commands, ((a as CommandPath)).commands);
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Keeps the path string as the source of truth, with the inherited list used as a parse cache.
    /// A null string becomes empty.
    /// </summary>
    internal class ExpressionPath : CommandPath, IPathExpression, IPath, IValueEquatable<IPath>
    {
        private string expressionText;

        public ExpressionPath(string a = null) : base(null)
        {
            if (a == null)
            {
                expressionText = "";
            }
            else
            {
                expressionText = a;
            }
        }

        /// <summary>
        /// Parses only when the string is non-empty and the cache is still empty. If parsing yields
        /// null or an empty list, the cache stays empty and the string is parsed again on the next
        /// read.
        /// </summary>
        public override List<IPathCommand> commands
        {
            get
            {
                if (_expression != "")
                {
                    if (pathCommands.Count == 0)
                    {
                        var a = PathCommandBuilder._defaultPathCommandBuilder._buildPathCommands(expressionText);
                        pathCommands = (a != null ? a : new List<IPathCommand>());
                    }
                }
                return pathCommands;
            }
        }

        public string _expression
        {
            get
            {
                return expressionText;
            }
        }
        /// <summary>
        /// Compares only the stored strings, with ordinal string equality. A plain CommandPath is
        /// never equal from this side, even with matching commands.
        /// </summary>
        public override bool equalsWith(IPath a)
        {
            if (a == null)
            {
                return false;
            }
            if (this == a)
            {
                return true;
            }
            if (a is ExpressionPath)
            {
                return this._expression == ((a as ExpressionPath))._expression;
            }
            else
            {
                return false;
            }
        }
    }
    internal class Point2D : IPoint, ICloneable<IPoint>, IValueEquatable<IPoint>
    {
        double xValue;
        double yValue;

        public Point2D(double x, double y)
        {
            xValue = x;
            yValue = y;
        }

        public double X
        {
            get
            {
                return xValue;
            }

            // Rejects values that fail the type check or are NaN by throwing ChartTypeException
            // with the value as its argument.
            set
            {
                if (DoubleHelper.TypeOf(value) != TextResources.DecodeText("", 63373) || DoubleHelper.isNaN(value))
                {
                    var d = new object[1];
                    d[0] = value;
                    throw new ChartTypeException(ErrorCode.InvalidValue, d);
                }
                if (xValue != value)
                {
                    xValue = value;
                }
            }
        }
        public double Y
        {
            get
            {
                return yValue;
            }

            set
            {
                // Rejects values that fail the type check by throwing ChartTypeException with the
                // value as its argument.
                if (DoubleHelper.TypeOf(value) != TextResources.DecodeText("", 57505))
                {
                    var c = new object[1];
                    c[0] = value;
                    throw new ChartTypeException(ErrorCode.InvalidValue, c);
                }
                if (yValue != value)
                {
                    yValue = value;
                }
            }
        }
        /// <summary>
        /// Lowercase aliases go through the checked setters.
        /// </summary>
        public double x { get => X; set => X = value; }

        public double y { get => Y; set => Y = value; }

        /// <summary>
        /// Returns a new, independent point, so changing the clone leaves this one untouched.
        /// </summary>
        public IPoint clone()
        {
            return new Point2D(X, Y);
        }
        /// <summary>
        /// Exact == comparison with no tolerance. A NaN coordinate never compares equal, and null
        /// is unequal.
        /// </summary>
        public bool equalsWith(IPoint a)
        {
            if (a != null)
            {
                if (this.X == a.X)
                {
                    return this.Y == a.Y;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Provides shared comparer instances for points and lists of points.
    /// </summary>
    internal class PointComparers : EquatableComparer<IPoint>
    {
        public PointComparers()
        {
        }

        public static readonly PointComparers _pointEqualityComparer = new PointComparers();
        /// <summary>
        /// Static initializers run in textual order, so the point comparer already exists when the
        /// list comparer is built around it for element comparison.
        /// </summary>
        public static readonly ListEqualityComparer<IPoint> _pointArrayEqualityComparer = new ListEqualityComparer<IPoint>(_pointEqualityComparer);
    }
}
