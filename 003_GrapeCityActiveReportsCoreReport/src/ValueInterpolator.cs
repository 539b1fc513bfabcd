/*
 * Densifies a trendline for drawing on a Cartesian plot by inserting points between each pair of
 * consecutive x values and taking their y from the trendline formula. The spacing is derived from
 * the x axis scale range and the axis view geometry. The plot's axis mode selects either
 * getVerticalOffset or getVerticalValue to compute it. On a radial x axis with unswapped axes,
 * getHorizontalOffset further adjusts the step per point. Log scales are stepped in log space and
 * converted back, and without a view or formula the input is returned as is.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueInterpolator : IInterpolator
    {
        private readonly ITrendlineFormula _scale;

        private readonly ICartesianGroupView _cartesianView;
        private readonly double _interval;
        public ValueInterpolator(ITrendlineFormula scale, ICartesianGroupView cartesianView, double? interval = null)
        {
            _scale = scale;
            _cartesianView = cartesianView;
            // A null interval, or one of 1 or less, falls back to a default from ChartDataLoader.
            // _interval caps how many steps one axis range is divided into.
            _interval = (interval != null && interval > 1) ? (double)interval : ChartDataLoader.GetDoubleValue(59);
        }

        private double _getLogValue(double logBase, double x)
        {
            return MathHelper.log(x) / MathHelper.log(logBase);
        }

        public IPointSeries interpolate(List<double> x, List<double> y)
        {
            if (_cartesianView == null || _scale == null)
            {
                return new PointSeries2(x, y);
            }
            else
            {
                var tmax = _cartesianView;
                var rx = new List<double>();
                var ry = new List<double>();
                var xAxisView = tmax._xAxisView();

                // A missing axis minimum or maximum counts as 0, so d starts as the plain axis
                // range. On a log scale it is replaced below by the range's width in log units.
                var _max = (xAxisView._scaleModel._maximum != null) ? (double)xAxisView._scaleModel._maximum : 0;
                var _min = (xAxisView._scaleModel._minimum != null) ? (double)xAxisView._scaleModel._minimum : 0;
                var d = _max - _min;
                var isLogScale = xAxisView._scaleModel._scale is ILogScale;
                // Without a configured log base, a default from ChartDataLoader is used.
                var logBase = (xAxisView._getDefinition()._option.logBase != null) ? (double)xAxisView._getDefinition()._option.logBase : ChartDataLoader.GetDoubleValue(36);
                if (isLogScale)
                {
                    d = _getLogValue(logBase, _max) - _getLogValue(logBase, _min);
                }
                var mode = tmax._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
                double interval;
                if ((int)mode == ChartDataLoader.GetIntValue(3) || (int)mode == ChartDataLoader.GetIntValue(1))
                {
                    interval = (double)getVerticalOffset(tmax, d);
                }
                else
                {
                    interval = getVerticalValue(xAxisView, d);
                }
                double count = x.Count;
                for (var i = 0; i < count; i += 1)
                {
                    ArrayExtensions.Push(rx, new[] { ArrayExtensions.Get(x, i) });
                    ArrayExtensions.Push(ry, new[] { ArrayExtensions.Get(y, i) });
                    // The last point has no successor, so it is only copied.
                    if (!(i < count - 1))
                    {
                        continue;
                    }
                    // Any decrease in x aborts with an empty series, so the input must be sorted
                    // in ascending order.
                    if (x[i] > x[i + 1])
                    {
                        return new PointSeries2(new List<double>(), new List<double>());
                    }
                    if (x[i] != x[i + 1])
                    {
                        var delta = interval;
                        if (xAxisView is IRadialAxisLayout && !tmax._getCartesianPlotView()._isSwapedAxes())
                        {
                            // i / count is the point's position through the series, running from 0
                            // up to just below 1, so the step grows linearly along the series.
                            delta = getHorizontalOffset(interval, i / count);
                        }
                        if (isLogScale)
                        {
                            // A point at or below zero has no logarithm, so no points are inserted
                            // after it in that segment.
                            if (x[i] <= 0)
                            {
                                continue;
                            }
                            var log_x2 = _getLogValue(logBase, x[i + 1]);
                            var log_x = _getLogValue(logBase, x[i]);
                            // Steps start one delta after the left point and stop before the right
                            // one, so neither original point is duplicated. Each step is converted
                            // back to axis units with pow.
                            for (var j = log_x + delta; j < log_x2; j += delta)
                            {
                                var n = MathHelper.pow(logBase, j);
                                ArrayExtensions.Push(rx, new[] { n });
                                ArrayExtensions.Push(ry, new[] { (double)_scale.Evaluate(n) });
                            }
                            continue;
                        }

                        var val = x[i] + delta;

                        while (val < x[i + 1])
                        {
                            ArrayExtensions.Push(rx, new[] { val });
                            ArrayExtensions.Push(ry, new[] { (double)_scale.Evaluate(val) });
                            val += delta;
                        }
                    }
                }
                return new PointSeries2(rx, ry);
            }
        }

        /// <summary>
        /// Both terms are proportional to interval, so the result is interval times a linear
        /// function of ratio, with coefficients taken from ChartDataLoader values.
        /// </summary>
        private double getHorizontalOffset(double interval, double ratio)
        {
            var scaleOffset = ChartDataLoader.GetDoubleValue(60) * interval / ChartDataLoader.GetDoubleValue(28);
            var offset = ChartDataLoader.GetDoubleValue(16) * interval;
            return scaleOffset * ratio + offset;
        }

        private double? getVerticalOffset(ICartesianGroupView cview, double baseValue)
        {
            // With swapped axes, the step is derived from the vertical axis view treated as a
            // radial layout instead of from _interval.
            if (cview._getCartesianPlotView()._isSwapedAxes())
            {
                var verticaView = cview._verticalAxisView() as IRadialAxisLayout;
                var delta = getVerticalMinValue(verticaView, baseValue);
                return ChartDataLoader.GetDoubleValue(53) / delta;
            }
            // Otherwise the range is split into _interval equal steps; for example, d 100 and
            // _interval 50 give a step of 2.
            if (_interval > 1)
            {
                return baseValue / _interval;
            }
            return null;
        }

        private double getVerticalValue(IAxisView view, double baseValue)
        {
            var delta = getVerticalMinValue(view, baseValue);
            var result = ChartDataLoader.GetDoubleValue(53) / delta;
            if (_interval > 1)
            {
                // The geometric step is enlarged when it would split the range into more than
                // _interval steps. With baseValue 100, _interval 50 and result 1, the 100 steps
                // exceed 50, so result becomes 2.
                if ((baseValue / result) > _interval)
                {
                    result = baseValue / _interval;
                }
            }
            return result;
        }

        private double getVerticalMinValue(IAxisView view, double baseValue)
        {
            // For a radial view the value is the absolute sweep times the radius per unit of
            // range, with a negative radius treated as 1. For a label-measuring view it is the
            // length of the scale range per unit. Any other view gets a ChartDataLoader default.
            if (view is RadialAxisView2)
            {
                var rverticaView = view as RadialAxisView2;
                double r = rverticaView._radius;
                if (r < 0)
                {
                    r = 1;
                }
                return MathHelper.abs(rverticaView._sweep) * r / baseValue;
            }
            if (view is IAxisLabelMeasure)
            {
                var range = view._scaleModel._getRange();
                return MathHelper.abs(ArrayExtensions.Get(range, 1) - ArrayExtensions.Get(range, 0)) / baseValue;
            }
            return ChartDataLoader.GetDoubleValue(36);
        }
    }
}
