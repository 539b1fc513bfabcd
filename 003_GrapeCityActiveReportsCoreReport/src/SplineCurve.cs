/*
 * Builds a smooth curve through a list of x/y points and samples it into polylines. The
 * constructor first works out two inner control points for each pair of neighboring points from
 * the local neighbors. A given start or end point can replace the neighbor at either end. It then
 * evaluates one cubic Bézier per pair at a fixed step of t, keeping only samples that move at
 * least one unit. Results go to per-segment x and y lists, whose last value repeats as the next
 * segment's first, and to the flat Xs/Ys lists for the whole curve; PointSeries2 just wraps
 * ready-made x and y lists.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region Path

    internal class SplineCurve : ICurvePath, IPointSeries, ISegmentsProvider
    {
        #region Constructor

        /// <summary>
        /// The lists are kept by reference, and the start and end points only affect the control
        /// points of the first and last point.
        /// </summary>
        public SplineCurve(List<double> _originXs, List<double> _originYs, IPoint startPoint = null, IPoint endPoint = null)
        {
            // This value is multiplied by the point count below, and the product is the step of t
            // in every segment, so it sets how finely each curve is sampled.
            double tension = ChartDataLoader.GetDoubleValue(71);

            this._originXs = _originXs;
            this._originYs = _originYs;
            _startPoint = startPoint;
            _endPoint = endPoint;

            // Control points must exist before segments are generated, since one entry is read per
            // segment; Xs, Ys and the segment lists already exist from their field initializers.
            _controlPoints = _generateData(_originXs, _originYs, startPoint, endPoint);

            // Example: 5 points and a read value of 0.01 give a step of 0.05, about 19 interior
            // samples per segment before thinning.
            double segmentCount = MathHelper.min(_originXs.Count, _originYs.Count) * tension;

            _generateSegments(_originXs, _originYs, Xs, Ys, _segmentXs, _segmentYs, _controlPoints, segmentCount);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns one entry per pair of consecutive points, [x, y of the first inner control
        /// point, x, y of the second], so n points yield n - 1 entries; the first comes from the
        /// earlier point's outgoing control point, the second from the later point's incoming one.
        /// </summary>
        private List<List<double>> _generateData(List<double> originXs, List<double> originYs, IPoint startPoint = null, IPoint endPoint = null)
        {
            double t = ChartDataLoader.GetDoubleValue(72);
            List<List<double>> data = new List<List<double>>();
            double n = MathHelper.min(originXs.Count, originYs.Count);
            double lastControlPointX1 = 0, lastControlPointY1 = 0;
            double controlPointX0, controlPointY0, controlPointX1, controlPointY1;
            double distance01, distance12, distanceRatio, fa, fb;
            double x, y, xi, yi, xi1, yi1, xp, yp, x0, x1, y0, y1;

            for (int i = 0; i < n; i++)
            {
                x = originXs.Get(i);
                y = originYs.Get(i);
                // Neighbors wrap around modulo n, so without a start or end point the first and
                // last points treat each other as neighbors.
                x0 = originXs.Get((i + n - 1) % n);
                y0 = originYs.Get((i + n - 1) % n);
                x1 = originXs.Get((i + 1) % n);
                y1 = originYs.Get((i + 1) % n);
                //the first point
                if (i == 0)
                {
                    if (startPoint != null)
                    {
                        x0 = startPoint.X;
                        y0 = startPoint.Y;
                    }
                }

                //the last point
                if (i == n - 1)
                {
                    if (endPoint != null)
                    {
                        x1 = endPoint.X;
                        y1 = endPoint.Y;
                    }
                }

                // Midpoints of the edges to the previous and the next neighbor.
                xi = 0.5 * (x + x0);
                yi = 0.5 * (y + y0);
                xi1 = 0.5 * (x + x1);
                yi1 = 0.5 * (y + y1);

                distance01 = MathHelper.sqrt(MathHelper.pow(x - x0, 2) + MathHelper.pow(y - y0, 2));
                distance12 = MathHelper.sqrt(MathHelper.pow(x - x1, 2) + MathHelper.pow(y - y1, 2));
                // xp lies on the line between the two midpoints, split by the ratio of edge
                // lengths; example: edges of length 3 and 1 give 0.75, placing xp three quarters
                // of the way from the previous midpoint.
                distanceRatio = distance01 / (distance01 + distance12);
                xp = xi + (xi1 - xi) * distanceRatio;
                yp = yi + (yi1 - yi) * distanceRatio;

                //line ctp0
                controlPointX0 = xp + (x - xp) + (xi - xp) * t;
                // Each control point reduces to the current point plus t times the offset from xp
                // to a midpoint, the previous one here and the next one below.
                controlPointY0 = yp + (y - yp) + (yi - yp) * t;

                //line ctp1
                controlPointX1 = xp + (x - xp) + (xi1 - xp) * t;
                controlPointY1 = yp + (y - yp) + (yi1 - yp) * t;

                fa = MathHelper.sqrt(MathHelper.pow(x - controlPointX0, 2) + MathHelper.pow(y - controlPointY0, 2));
                fb = MathHelper.sqrt(MathHelper.pow(x - controlPointX1, 2) + MathHelper.pow(y - controlPointY1, 2));
                // fa is the ratio of incoming to outgoing control distance; when it is NaN or zero
                // the clamping below is skipped.
                fa = fa / fb;

                if (!double.IsNaN(fa) && fa != 0)
                {
                    // Clamping into the box spanned by the point and its neighbor keeps the curve
                    // from overshooting the neighbor's coordinates; each side is then rebuilt from
                    // the other through the point, scaled by fa, so both control points stay on
                    // one line through the point.
                    controlPointX0 = _getShort(controlPointX0, x, x0);
                    controlPointY0 = _getShort(controlPointY0, y, y0);

                    controlPointX1 = x + (x - controlPointX0) / fa;
                    controlPointY1 = y + (y - controlPointY0) / fa;

                    controlPointX1 = _getShort(controlPointX1, x, x1);
                    controlPointY1 = _getShort(controlPointY1, y, y1);

                    controlPointX0 = x - (controlPointX1 - x) * fa;
                    controlPointY0 = y - (controlPointY1 - y) * fa;
                }
                if (i != 0)
                {
                    // The first pass only records its outgoing control point, since no segment
                    // ends at the first point.
                    data.Push(new List<double> { lastControlPointX1, lastControlPointY1, controlPointX0, controlPointY0 });
                }
                //move to the next point
                lastControlPointX1 = controlPointX1;
                lastControlPointY1 = controlPointY1;
            }
            return data;
        }

        public List<List<double>> _getSegmentXs()
        {
            return _segmentXs;
        }

        public List<List<double>> _getSegmentYs()
        {
            return _segmentYs;
        }

        /// <summary>
        /// Both lists are filled in step, so the shorter count equals the segment count.
        /// </summary>
        public double _getSegmentCount()
        {
            return MathHelper.min(_segmentXs.Count, _segmentYs.Count);
        }

        public bool _isEmpty()
        {
            // True only when every segment list on both axes has no values; generated segments
            // always hold at least their two end values.
            bool a = _segmentXs.every(x => x.Count > 0 ? false : true);
            bool b = _segmentYs.every(x => x.Count > 0 ? false : true);
            return a && b;
        }

        /// <summary>
        /// Clamps v into the range between va and vb in either order; example: v = 12, va = 10, vb
        /// = 5 returns 10.
        /// </summary>
        private double _getShort(double v, double va, double vb)
        {
            double min = MathHelper.min(va, vb);
            double max = MathHelper.max(va, vb);
            if (v < min)
            {
                v = min;
            }
            if (v > max)
            {
                v = max;
            }
            return v;
        }

        private void _generateSegments(List<double> _originXs, List<double> _originYs, List<double> xs, List<double> ys, List<List<double>> _segmentXs, List<List<double>> _segmentYs, List<List<double>> _controlPoints, double divisionCount)
        {
            // Returns early only when both lists are empty; with a single point n is 0, so that
            // point goes into Xs/Ys but no segment is stored.
            if (_originXs.Count <= 0 && _originYs.Count <= 0)
                return;

            double n = MathHelper.min(_originXs.Count, _originYs.Count) - 1;

            //first Segment
            List<double> segmentX = new List<double>();
            List<double> segmentY = new List<double>();

            segmentX.Push(_originXs.Get(0));
            segmentY.Push(_originYs.Get(0));

            xs.Push(_originXs.Get(0));
            ys.Push(_originYs.Get(0));

            for (int i = 0; i < n; ++i)
            {
                //p0 and p3
                var p0x = _originXs.Get(i);
                var p0y = _originYs.Get(i);
                var p3x = _originXs.Get(i + 1);
                var p3y = _originYs.Get(i + 1);

                //cpx1 and cpx2
                var cpx1 = _controlPoints.Get(i).Get(0);
                var cpx2 = _controlPoints.Get(i).Get(2);

                //cpy1 and cpy2
                var cpy1 = _controlPoints.Get(i).Get(1);
                var cpy2 = _controlPoints.Get(i).Get(3);

                var lastX = p0x;
                var lastY = p0y;

                double t;
                //P0:(p0x,p0y) PN:(x(t),y(t)) P1:(cpx1,cpy1) P2:(cpx2,cpy2) P3:(p3x,p3y)
                double x;
                double y;
                // Sampling starts one step in and stops before t reaches 1, because both end
                // points are pushed separately.
                for (t = divisionCount; t < 1; t += divisionCount)
                {
                    x = _getPosition(t, p0x, cpx1, cpx2, p3x);
                    y = _getPosition(t, p0y, cpy1, cpy2, p3y);

                    // A sample is kept only if it moved at least one unit in x or y from the last
                    // kept one, which thins points along short stretches.
                    if ((MathHelper.abs(lastX - x) >= 1 || MathHelper.abs(lastY - y) >= 1))
                    {
                        segmentX.Push(x);
                        segmentY.Push(y);
                        xs.Push(x);
                        ys.Push(y);

                        lastX = x;
                        lastY = y;
                    }

                }
                // The end point closes this segment, is added once to Xs/Ys below and also opens
                // the next segment.
                segmentX.Push(p3x);
                segmentY.Push(p3y);
                _segmentXs.Push(segmentX);
                _segmentYs.Push(segmentY);

                //next Segment starts at the end point
                segmentX = new List<double>();
                segmentY = new List<double>();
                segmentX.Push(p3x);
                segmentY.Push(p3y);
                xs.Push(p3x);
                ys.Push(p3y);
            }
        }

        /// <summary>
        /// Evaluates one coordinate of a cubic Bézier; example: t = 0.5 weights p0 to p3 by 0.125,
        /// 0.375, 0.375 and 0.125.
        /// </summary>
        private double _getPosition(double t, double p0, double p1, double p2, double p3)
        {
            //P(t)=(1-t)^3*P0+3(1-t)^2*t*P1+3(1-t)*t^2*P2+t^3*P3
            return MathHelper.pow(1 - t, 3) * p0 + (3) * MathHelper.pow(1 - t, 2) * t * p1 + (3) * (1 - t) * MathHelper.pow(t, 2) * p2 + MathHelper.pow(t, 3) * p3;
        }
        #endregion

        #region Fields

        /// <summary>
        /// Replaces the wrapped neighbor of the first point when control points are computed; the
        /// end point does the same for the last point.
        /// </summary>
        private readonly IPoint _startPoint;

        private readonly IPoint _endPoint;

        /// <summary>
        /// One list per segment; consecutive segments share their joining value.
        /// </summary>
        private readonly List<List<double>> _segmentXs = new List<List<double>>();

        private readonly List<List<double>> _segmentYs = new List<List<double>>();

        public List<double> _originXs { get; }

        public List<double> _originYs { get; }

        /// <summary>
        /// One entry per segment, in the layout returned by _generateData.
        /// </summary>
        public List<List<double>> _controlPoints { get; }

        /// <summary>
        /// The whole sampled curve as one flat list starting at the first point, with each join
        /// appearing once.
        /// </summary>
        public List<double> Xs { get; } = new List<double>();

        public List<double> Ys { get; } = new List<double>();

        #endregion
    }
    #endregion

    #region Line

    /// <summary>
    /// Stores the passed lists themselves rather than copies, so later changes to them show
    /// through.
    /// </summary>
    internal class PointSeries2 : IPointSeries
    {
        #region Constructor

        public PointSeries2(List<double> xs, List<double> ys)
        {
            Xs = xs;
            Ys = ys;
        }

        #endregion

        #region Fields

        public List<double> Xs { get; private set; }

        public List<double> Ys { get; private set; }

        #endregion
    }
    #endregion
}
