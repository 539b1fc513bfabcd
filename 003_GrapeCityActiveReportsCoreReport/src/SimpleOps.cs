/*
 * Provides 2D geometry helpers and two small symbol helpers for chart code. GeometryUtils holds
 * stateless static functions for segment and line intersection, direction angles, point-to-line
 * and point-to-segment distances, and nearest or farthest point search. Several of these build
 * immutable Vector2D values for dot and cross products. The shape helpers ask an IShape for a
 * capability by string id and return null or false when the shape, point or capability is missing.
 * SymbolWrapper attaches an AggregateValue to a symbol definition and forwards to it, and
 * SymbolEnumerator walks a provider's definitions by a running index.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class GeometryUtils
    {
        public const double PRECISION = 0.00000001;

        /// <summary>
        /// First rejects pairs whose bounding boxes do not overlap, then checks that each segment
        /// straddles the other's line. Touching endpoints and overlapping collinear segments count
        /// as intersecting, because zero products pass the test.
        /// </summary>
        public static bool segmentsIntersect(IPoint a, IPoint b, IPoint c, IPoint d)
        {
            if (Math.Min(a.X, b.X) > Math.Max(c.X, d.X))
            {
                return false;
            }
            if (Math.Min(a.Y, b.Y) > Math.Max(c.Y, d.Y))
            {
                return false;
            }
            if (Math.Min(c.X, d.X) > Math.Max(a.X, b.X))
            {
                return false;
            }
            if (Math.Min(c.Y, d.Y) > Math.Max(a.Y, b.Y))
            {
                return false;
            }
            // v1 and v2 are cross products giving which side of line ab points c and d lie on; v3
            // and v4 do the same for a and b against line cd. For a(0,0) b(2,2) c(0,2) d(2,0):
            // v1=-4, v2=4, v3=4, v4=-4, so both products are -16 and the result is true.
            double v1 = (c.X - a.X) * (b.Y - a.Y) - (b.X - a.X) * (c.Y - a.Y);
            double v2 = (d.X - a.X) * (b.Y - a.Y) - (b.X - a.X) * (d.Y - a.Y);
            double v3 = (a.X - c.X) * (d.Y - c.Y) - (d.X - c.X) * (a.Y - c.Y);
            double v4 = (b.X - c.X) * (d.Y - c.Y) - (d.X - c.X) * (b.Y - c.Y);
            if (v1 * v2 <= 0 && v3 * v4 <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike segmentsIntersect this test is strict, so a touching endpoint or a parallel or
        /// collinear pair returns null. Each segment is written as the line A*x + B*y = C.
        /// </summary>
        public static IPoint getSegmentsIntersection(IPoint a, IPoint b, IPoint c, IPoint d)
        {
            // returns null if segments don't intersect
            double A1 = b.Y - a.Y, B1 = a.X - b.X;
            double A2 = d.Y - c.Y, B2 = c.X - d.X;
            double det = A1 * B2 - A2 * B1;
            if (det == 0) return null;

            double C2 = A2 * c.X + B2 * c.Y;
            double res1 = A2 * a.X + B2 * a.Y - C2, res2 = A2 * b.X + B2 * b.Y - C2;
            // res1 and res2 are the signed values of a and b on line cd; a product of zero or more
            // means they are on one side or one lies on the line.
            if (res1 * res2 >= 0) return null;

            double C1 = A1 * a.X + B1 * a.Y;
            double res3 = A1 * c.X + B1 * c.Y - C1, res4 = A1 * d.X + B1 * d.Y - C1;
            if (res3 * res4 >= 0) return null;

            // The point is a + k*(a - b), since (B1, -A1) equals a - b. For a(0,0) b(2,2) c(0,2)
            // d(2,0): det=-8, res1=4, k=-0.5, giving (1,1).
            double k = res1 / det;
            double x = k * B1, y = -k * A1;
            return new Point2D(a.X + x, a.Y + y);
        }

        /// <summary>
        /// Treats both pairs as infinite lines, so the point may lie outside either segment; f is
        /// zero only when the two directions are parallel. For a(0,0) b(2,2) c(0,2) d(2,0): f=8 and
        /// the result is (1,1).
        /// </summary>
        public static IPoint getLinesIntersection(IPoint a, IPoint b, IPoint c, IPoint d)
        {
            // returns null if lines don't intersect
            double f = (b.Y - a.Y) * (d.X - c.X) - (a.X - b.X) * (c.Y - d.Y);
            if (f == 0) return null;

            double x = ((b.X - a.X) * (d.X - c.X) * (c.Y - a.Y) + (b.Y - a.Y) * (d.X - c.X) * a.X - (d.Y - c.Y) * (b.X - a.X) * c.X) / f;
            double y = -((b.Y - a.Y) * (d.Y - c.Y) * (c.X - a.X) + (b.X - a.X) * (d.Y - c.Y) * a.Y - (d.X - c.X) * (b.Y - a.Y) * c.Y) / f;

            return new Point2D(x, y);
        }

        /// <summary>
        /// Returns the direction angle of b - a from the positive x axis in [0, 2*pi), counting
        /// toward +y. Acos alone gives [0, pi], so when the vector has negative y (cross with (1,0)
        /// is positive) the angle is reflected; for b - a = (0,-1): acos gives pi/2, reflected to
        /// 3*pi/2.
        /// </summary>
        public static double sweep(IPoint a, IPoint b)
        {
            var line_ab = Vector2D.pointSub(a, b);
            var horizon = Vector2D.horizon();

            double t = Math.Acos(line_ab.dot(horizon) / line_ab.moudule());
            if (line_ab.cross(horizon) > 0)
            {
                t = MathHelpers.TwoPi - t;
            }
            return t;
        }

        /// <summary>
        /// Distance from a to the infinite line through b and c: the cross product's magnitude is
        /// the parallelogram area, divided by the base length |bc|.
        /// </summary>
        public static double DisPointToLine(IPoint a, IPoint b, IPoint c)
        {
            var vector_bc = new Vector2D(c.X - b.X, c.Y - b.Y);
            var vector_ba = new Vector2D(a.X - b.X, a.Y - b.Y);
            return Math.Abs(vector_bc.cross(vector_ba)) / vector_bc.moudule();
        }

        /// <summary>
        /// Projects a onto segment bc and clamps: a projection at or before b gives the distance to
        /// b, at or past c the distance to c. When b equals c the dot product is zero, so the first
        /// branch returns before any division by the zero length.
        /// </summary>
        public static double DisPointToSegement(IPoint a, IPoint b, IPoint c)
        {
            double xp1 = b.X;
            double yp1 = b.Y;
            double xp2 = c.X;
            double yp2 = c.Y;

            double dotprod = (xp2 - xp1) * (a.X - xp1) + (yp2 - yp1) * (a.Y - yp1);
            if (dotprod <= 0)
            {
                return Math.Sqrt((a.X - xp1) * (a.X - xp1) + (a.Y - yp1) * (a.Y - yp1));
            }

            double lenu1 = (xp2 - xp1) * (xp2 - xp1) + (yp2 - yp1) * (yp2 - yp1);
            if (dotprod >= lenu1)
            {
                return Math.Sqrt((a.X - xp2) * (a.X - xp2) + (a.Y - yp2) * (a.Y - yp2));
            }

            // u is the fraction along bc of the foot of the perpendicular; for a(1,1) b(0,0)
            // c(2,0): dotprod=2, lenu1=4, u=0.5, foot (1,0), distance 1.
            double u = dotprod / lenu1;
            double x = xp1 + (xp2 - xp1) * u;
            double y = yp1 + (yp2 - yp1) * u;
            return Math.Sqrt((a.X - x) * (a.X - x) + (y - a.Y) * (y - a.Y));
        }

        public static double DisPointToPoint(IPoint a, IPoint b)
        {
            return Math.Sqrt(Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2));
        }

        /// <summary>
        /// Skips the square root, which keeps the order of distances, so the point searches below
        /// can compare it directly.
        /// </summary>
        public static double DisPointToPointSquare(IPoint a, IPoint b)
        {
            return Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2);
        }

        /// <summary>
        /// Rescales the direction to the given length and offsets it from origin.
        /// </summary>
        public static IPoint endPoint(IPoint origin, Vector2D point, double length)
        {
            Vector2D value = point.scalar(length / point.moudule());
            return new Point2D(value.x + origin.X, value.y + origin.Y);
        }

        /// <summary>
        /// Returns null for an empty list; on ties the first point found is kept, because the
        /// comparison is strict.
        /// </summary>
        public static IPoint farthestPoint(IPoint origin, List<IPoint> pointArray)
        {
            double dis = 0;
            double precision = double.NegativeInfinity;
            IPoint p = null;
            foreach (IPoint value in pointArray)
            {
                dis = DisPointToPointSquare(origin, value);
                if (dis > precision)
                {
                    precision = dis;
                    p = value;
                }
            }
            return p;
        }

        /// <summary>
        /// Same scan as farthestPoint with the comparison reversed; empty gives null and the first
        /// of equal points wins.
        /// </summary>
        public static IPoint nearestPoint(IPoint origin, List<IPoint> pointArray)
        {
            double dis = 0;
            double precision = double.PositiveInfinity;
            IPoint p = null;

            foreach (IPoint value in pointArray)
            {
                dis = DisPointToPointSquare(origin, value);
                if (dis < precision)
                {
                    precision = dis;
                    p = value;
                }
            }
            return p;
        }

        /// <summary>
        /// Null means 4; any padding below 2 gives 0, otherwise it is divided by 32, so the default
        /// gives 0.125 and 8 gives 0.25.
        /// </summary>
        public static double _getAppropriateHitestPaddingBy(double? hitTestPadding)
        {
            double padding = hitTestPadding ?? 4;
            return padding < 2.0 ? 0 : padding / 32;
        }

        /// <summary>
        /// Returns null when the shape is null or its query result is not IShapePoints.
        /// </summary>
        public static List<IPoint> _getShapePoints(IShape shape)
        {
            if (shape != null)
            {
                var geom = shape.queryInterface("m8.i_CoreGeometry") as IShapePoints;

                if (geom != null)
                {
                    return geom._getPoints();
                }
            }
            return null;
        }

        /// <summary>
        /// False when either argument is null or the shape gives no IShapeHitTest for this id.
        /// </summary>
        public static bool _shapeContainsPoint(IShape shape, IPoint point)
        {
            if (shape != null && point != null)
            {
                var geom = shape.queryInterface("m7.i_CoreShape") as IShapeHitTest;

                if (geom != null)
                {
                    return geom._contains(point);
                }
            }
            return false;
        }

        /// <summary>
        /// Same as _shapeContainsPoint but queries a different id and tests the stroke instead of
        /// the fill.
        /// </summary>
        public static bool _shapeStrokeContainsPoint(IShape shape, IPoint point)
        {
            if (shape != null && point != null)
            {
                var geom = shape.queryInterface("m12.i_CoreShapeStyledGeometry") as IShapeHitTest;
                if (geom != null)
                {
                    return geom._containsInStroke(point);
                }
            }
            return false;
        }

        /// <summary>
        /// Only a is queried, with the same id as _shapeContainsPoint; b is passed on as is.
        /// </summary>
        public static bool _whetherIntersect(IShape a, IShape b)
        {
            if (a != null && b != null)
            {
                var geom = a.queryInterface("m7.i_CoreShape") as IShapeHitTest;

                if (geom != null)
                {
                    return geom._intersectsWith(b);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Immutable 2D vector; each operation returns a new instance.
    /// </summary>
    internal class Vector2D
    {
        private readonly double _x, _y;
        public double x
        {
            get
            {
                return _x;
            }
        }
        public double y
        {
            get
            {
                return _y;
            }
        }
        public Vector2D(double x, double y)
        {
            _x = x;
            _y = y;
        }

        public double moudule()
        {
            return Math.Sqrt(x * x + y * y);
        }

        public Vector2D reverse()
        {
            return new Vector2D(-x, -y);
        }

        public double dot(Vector2D b)
        {
            return x * b.x + y * b.y;
        }

        public double cross(Vector2D b)
        {
            return x * b.y - y * b.x;
        }

        public Vector2D scalar(double n)
        {
            return new Vector2D(x * n, y * n);
        }

        public Vector2D normal()
        {
            double t = moudule();
            return new Vector2D(x / t, y / t);
        }

        public Vector2D substract(Vector2D b)
        {
            return new Vector2D(x - b.x, y - b.y);
        }

        /// <summary>
        /// Order matters: the result is b minus a, the vector pointing from a to b.
        /// </summary>
        public static Vector2D pointSub(IPoint a, IPoint b)
        {
            return new Vector2D(b.X - a.X, b.Y - a.Y);
        }

        public static Vector2D horizon()
        {
            return new Vector2D(1, 0);
        }

        public IPoint point()
        {
            return new Point2D(x, y);
        }
    }

    /// <summary>
    /// The value and definition are set only by the constructor; SymbolType and createSymbol
    /// forward to the wrapped definition.
    /// </summary>
    internal class SymbolWrapper : ISymbolWithData, ISymbolDefinition
    {
        private AggregateValue _value;
        private ISymbolDefinition _symbolDefinition;

        public AggregateValue value
        {
            get
            {
                return _value;
            }
            private set
            {
                _value = value;
            }
        }

        public ISymbolDefinition symbolDefinition
        {
            get
            {
                return _symbolDefinition;
            }
            private set
            {
                _symbolDefinition = value;
            }
        }

        public SymbolWrapper(AggregateValue value, ISymbolDefinition symbolDefinition)
        {
            this.value = value;
            this.symbolDefinition = symbolDefinition;
        }

        public string SymbolType
        {
            get
            {
                return symbolDefinition.SymbolType;
            }
        }

        public ISymbol createSymbol(IRectangle renderer, IStyle2 style, double? graphicsScaleFactor = null, SymbolLayout? layoutStrategy = null)
        {
            return symbolDefinition.createSymbol(renderer, style, graphicsScaleFactor, layoutStrategy);
        }
    }

    /// <summary>
    /// The index only moves forward through Next(true) and returns to zero through reset.
    /// </summary>
    internal class SymbolEnumerator : ISymbolDefinitionEnumerator
    {
        private readonly ISymbolDefinitionProvider _selector;

        private double _index;

        public SymbolEnumerator(ISymbolDefinitionProvider selector)
        {
            _selector = selector;
            _index = 0;
        }

        /// <summary>
        /// Returns the definition at the current index and advances only when forceIndex is true,
        /// so repeated Next(false) calls return the definition at one index.
        /// </summary>
        public ISymbolDefinition Next(bool forceIndex)
        {
            double c_index = _index;
            if (forceIndex)
            {
                _index += 1;
            }
            return _selector.getSymbolDefinitionWithIndex(c_index);
        }

        public void reset()
        {
            _index = 0;
        }

        /// <summary>
        /// Returns null for every id.
        /// </summary>
        public IInterfaceQuery queryInterface(string id)
        {
            return null;
        }
    }
}
