/*
 * Fills the gaps between ascending x values with extra points whose y comes from the trendline
 * formula. The points are spaced evenly, either linearly or in logarithmic space when a positive
 * log base is given. In log mode, pairs with a non-positive y are dropped first. Series already
 * longer than the interval, or with no formula, are returned unchanged, and any decrease in x
 * yields an empty series.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LogBaseInterpolator : IInterpolator
    {
        private readonly ITrendlineFormula _scale;

        private readonly double _interval;
        private readonly double? _logBase;
        public LogBaseInterpolator(ITrendlineFormula scale, double interval, double? logBase = null)
        {
            _scale = scale;
            _interval = interval;
            // A null, zero or negative base turns log mode off, so getLogValue then returns its
            // input unchanged.
            _logBase = (logBase != null && logBase > 0) ? logBase : null;
        }
        private double getLogValue(double num)
        {
            if (_logBase != null)
            {
                return MathHelper.log(num) / MathHelper.log((double)_logBase);
            }
            return num;
        }
        public IPointSeries interpolate(List<double> x, List<double> y)
        {
            List<double> nx;
            List<double> ny;
            if (_logBase != null)
            {
                // Both lists are filtered on the same condition, that y at that index is positive,
                // so the remaining x and y entries stay paired.
                nx = ArrayExtensions.filter<double>(x, (double b, int c) => ArrayExtensions.Get(y, c) > 0);
                ny = ArrayExtensions.filter<double>(y, (double b) => b > 0);
            }
            else
            {
                nx = x;
                ny = y;
            }
            if (_scale == null || nx.Count > _interval)
            {
                return new PointSeries2(nx, ny);
            }
            if (nx.Count != 0)
            {
                // xInterval is the number of points still to add, shared among the segments in
                // proportion to each one's share of the span. For interval 10 and x = [0,1,2,3]
                // with no log base, xInterval is 6 and span is 3. Each segment then gets count 2
                // and step 0.5, so points at 0.5, 1.5 and 2.5 are inserted.
                var xInterval = _interval - nx.Count;
                var span = getLogValue(nx[nx.Count - 1]) - getLogValue(nx[0]);
                var nxs = new List<double>();
                var nys = new List<double>();
                for (var i = 0; i < nx.Count; i += 1)
                {
                    ArrayExtensions.Push(nxs, new[] { ArrayExtensions.Get(nx, i) });
                    ArrayExtensions.Push(nys, new[] { ArrayExtensions.Get(ny, i) });
                    if (i < nx.Count - 1)
                    {
                        if (ArrayExtensions.Get(nx, i) > ArrayExtensions.Get(nx, i + 1)) return new PointSeries2(new List<double>(), new List<double>());
                        // Equal neighbours get no inserted points.
                        if (nx[i] != nx[i + 1])
                        {
                            if (_logBase == null || !(nx[i] <= 0))
                            {
                                var newSpan = getLogValue(nx[i + 1]) - getLogValue(nx[i]);
                                var count = newSpan * xInterval / span;
                                var addInterval = newSpan / count;
                                for (var j = 1.0; j < count; j += 1.0)
                                {
                                    var val = j * addInterval + getLogValue(nx[i]);
                                    // In log mode the step was taken in log space, so the value is
                                    // raised back to the base before the formula is evaluated.
                                    if (_logBase != null) val = MathHelper.pow(_logBase, val);
                                    ArrayExtensions.Push(nxs, new[] { val });
                                    ArrayExtensions.Push(nys, new[] { (double)_scale.Evaluate(val) });
                                }
                            }
                        }
                    }
                }
                return new PointSeries2(nxs, nys);
            }
            else return new PointSeries2(new List<double>(), new List<double>());
        }
    }
}
