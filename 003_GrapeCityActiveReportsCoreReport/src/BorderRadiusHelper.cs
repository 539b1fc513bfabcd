/*
 * Turns a rectangle and its per-corner horizontal and vertical radii into a sampled outline of a
 * rounded rectangle. _createPtsFromBorderRadiusRect returns an empty series for null, zero-size or
 * all-zero input. Otherwise it asks _ratioOfConvertPercentageToPixel for a shrink factor, converts
 * each radius with _getCssPixelValueWithRatio, builds eight paired x/y segments and samples them
 * through Interpolation. The ratio method throws ChartTypeException on the same inputs that the
 * point builder skips, so any other caller must repeat those guards first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BorderRadiusHelper
    {
        /// <summary>
        /// Converts one corner radius to pixels and divides it by the shrink ratio. When the
        /// dimension's type matches the ChartDataLoader constant, the value is taken relative to
        /// size. For example, value 0.5, size 100 and ratio 2 give 25 on that branch, and 0.25 on
        /// the other.
        /// </summary>
        public static double _getCssPixelValueWithRatio(Dimension css_value, double size, double ratio)
        {
            if ((int)css_value.type == ChartDataLoader.GetIntValue(3)) { return css_value.value * size / ratio; }
            return css_value.value / ratio;
        }

        /// <summary>
        /// True only when neither radius set has a non-zero corner; a null set counts as empty.
        /// </summary>
        public static bool _isEmpty(ICornerRadius border_radius_percent) {
            if(!(border_radius_percent.horizontalRadius is null || _isValueEmpty(border_radius_percent.horizontalRadius))) { return false; }
            if(!(border_radius_percent.verticalRadius is null || _isValueEmpty(border_radius_percent.verticalRadius))) { return false; }
            return true;
        }

        /// <summary>
        /// Only the four numeric values are compared, so a corner counts as zero whatever its
        /// dimension type.
        /// </summary>
        public static bool _isValueEmpty(ICornerSet value)
        {
            if(value is null) { return true; }
            return value.topLeft.value == 0 && value.topRight.value == 0 && value.bottomLeft.value == 0 && value.bottomRight.value == 0;
        }

        /// <summary>
        /// Computes the factor by which every radius is divided so that the two radii along any
        /// edge fit within that edge's length. Each edge sum is first raised to at least the
        /// matching rectangle side, so the result never falls below the ratio of a side to itself.
        /// For example, with width 100 and top radii of 80 and 60 taken as plain values, the top
        /// sum is 140 and the ratio is 1.4, if the other edges fit. Dividing by 1.4 turns the radii
        /// into about 57.1 and 42.9, which sum to exactly 100.
        /// </summary>
        public static double _ratioOfConvertPercentageToPixel(ICornerRadius border_radius_percent, double rect_width, double rect_height) {
            if(border_radius_percent is null || rect_width == ChartDataLoader.GetDoubleValue(0) || rect_height == ChartDataLoader.GetDoubleValue(0))
            {
                var error_args = new object[ChartDataLoader.GetIntValue(14)];
                error_args[ChartDataLoader.GetIntValue(0)] = border_radius_percent;
                error_args[ChartDataLoader.GetIntValue(1)] = rect_width;
                error_args[ChartDataLoader.GetIntValue(3)] = rect_height;
                // The null, zero-size and both-sets-empty cases throw here, while
                // _createPtsFromBorderRadiusRect returns an empty series for the same input before
                // calling this method.
                throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), error_args);
            }
            if(_isValueEmpty(border_radius_percent.horizontalRadius) && _isValueEmpty(border_radius_percent.verticalRadius))
            {
                var error_args = new object[ChartDataLoader.GetIntValue(1)];
                error_args[ChartDataLoader.GetIntValue(0)] = border_radius_percent;
                throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), error_args);
            }
            // Top edge: the horizontal radii of the two top corners must share the width.
            var x_sum = border_radius_percent.horizontalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getTotalCssPixelValueWithRatio(border_radius_percent.horizontalRadius.topLeft, rect_width) + _getTotalCssPixelValueWithRatio(border_radius_percent.horizontalRadius.topRight, rect_width);
            double y_sum_limit;
            double y_sum;
            {
                // Left and right edges are summed separately, and the larger of the two is
                // compared against the height.
                var y_sum2 = border_radius_percent.verticalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getTotalCssPixelValueWithRatio(border_radius_percent.verticalRadius.topLeft, rect_height) + _getTotalCssPixelValueWithRatio(border_radius_percent.verticalRadius.bottomLeft, rect_height);
                var y_sum1 = border_radius_percent.verticalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getTotalCssPixelValueWithRatio(border_radius_percent.verticalRadius.topRight, rect_height) + _getTotalCssPixelValueWithRatio(border_radius_percent.verticalRadius.bottomRight, rect_height);
                y_sum_limit = rect_height;
                y_sum = Math.Max(y_sum_limit, Math.Max(y_sum2, y_sum1));
            }
            // Bottom edge sum, then the larger of the top and bottom sums, never less than the
            // width.
            var x_sum2 = border_radius_percent.horizontalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getTotalCssPixelValueWithRatio(border_radius_percent.horizontalRadius.bottomLeft, rect_width) + _getTotalCssPixelValueWithRatio(border_radius_percent.horizontalRadius.bottomRight, rect_width);
            var x_sum_final = Math.Max(rect_width, Math.Max(x_sum, x_sum2));
            // Either axis can force the shrink, and the same factor is applied to all eight radii,
            // so corner shapes keep their proportions.
            return Math.Max(ChartDataLoader.GetDoubleValue(1), Math.Max(x_sum_final / rect_width, y_sum / y_sum_limit));
        }

        /// <summary>
        /// Same conversion as _getCssPixelValueWithRatio without the division; its second argument
        /// is the rectangle side that a relative value is multiplied by.
        /// </summary>
        private static double _getTotalCssPixelValueWithRatio(Dimension css_value, double ratio) {
            if((int)css_value.type == ChartDataLoader.GetIntValue(3)) { return (double)css_value.value * ratio; }
            return (double)css_value.value;
        }

        /// <summary>
        /// These guards mirror the throwing cases of _ratioOfConvertPercentageToPixel, so this
        /// method never reaches that exception.
        /// </summary>
        public static IPointSeries _createPtsFromBorderRadiusRect(double rect_x, double rect_y, double rect_width, double rect_height, ICornerRadius border_radius_percent, double scale_factor) {
            if(border_radius_percent is null || rect_width == ChartDataLoader.GetDoubleValue(0) || rect_height == ChartDataLoader.GetDoubleValue(0)) return new PointSeries2(
                new List<double>(), 
                new List<double>());
            if(_isValueEmpty(border_radius_percent.horizontalRadius) && _isValueEmpty(border_radius_percent.verticalRadius)) return new PointSeries2(
                new List<double>(), 
                new List<double>());
            // Every radius below is divided by this factor, so adjacent corners meet at most at an
            // edge's midpoint region instead of overlapping.
            var @R = _ratioOfConvertPercentageToPixel(border_radius_percent, rect_width, rect_height);
            var lt_x = border_radius_percent.horizontalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.horizontalRadius.topLeft, rect_width, @R);
            var lt_y = border_radius_percent.verticalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.verticalRadius.topLeft, rect_height, @R);
            var rt_x = border_radius_percent.horizontalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.horizontalRadius.topRight, rect_width, @R);
            var rt_y = border_radius_percent.verticalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.verticalRadius.topRight, rect_height, @R);
            var lb_x = border_radius_percent.horizontalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.horizontalRadius.bottomLeft, rect_width, @R);
            var lb_y = border_radius_percent.verticalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.verticalRadius.bottomLeft, rect_height, @R);
            var rb_x = border_radius_percent.horizontalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.horizontalRadius.bottomRight, rect_width, @R);
            var rb_y = border_radius_percent.verticalRadius is null ? ChartDataLoader.GetDoubleValue(0) : _getCssPixelValueWithRatio(border_radius_percent.verticalRadius.bottomRight, rect_height, @R);
            // The eight segments run clockwise in screen coordinates, starting on the top edge
            // after the top-left corner. The order is top edge, top-right corner, right edge,
            // bottom-right corner, bottom edge, bottom-left corner, left edge and top-left corner.
            // Entry i of final_x pairs with entry i of final_y, so the two lists must keep the
            // same order and length.
            var final_x = new List<IInterpolator2>{
                new LerpSegment2(rect_x + lt_x, rect_x + rect_width - rt_x),
                new QuadraticBezier(rect_x + rect_width - rt_x, rect_x + rect_width, rect_x + rect_width),
                new LerpSegment2(rect_x + rect_width, rect_x + rect_width),
                new QuadraticBezier(rect_x + rect_width, rect_x + rect_width, rect_x + rect_width - rb_x),
                new LerpSegment2(rect_x + rect_width - rb_x, rect_x + lb_x),
                new QuadraticBezier(rect_x + lb_x, rect_x, rect_x),
                new LerpSegment2(rect_x, rect_x),
                new QuadraticBezier(rect_x, rect_x, rect_x + lt_x)};
            // Each corner's quadratic Bezier has its middle control point at the rectangle's own
            // corner, giving a curve tangent to both adjacent edges.
            var final_y = new List<IInterpolator2>{
                new LerpSegment2(rect_y, rect_y),
                new QuadraticBezier(rect_y, rect_y, rect_y + rt_y),
                new LerpSegment2(rect_y + rt_y, rect_y + rect_height - rb_y),
                new QuadraticBezier(rect_y + rect_height - rb_y, rect_y + rect_height, rect_y + rect_height),
                new LerpSegment2(rect_y + rect_height, rect_y + rect_height),
                new QuadraticBezier(rect_y + rect_height, rect_y + rect_height, rect_y + rect_height - lb_y),
                new LerpSegment2(rect_y + rect_height - lb_y, rect_y + lt_y),
                new QuadraticBezier(rect_y + lt_y, rect_y, rect_y)};
            var x_pts = new List<double>();
            var y_pts = new List<double>();
            // Splits the scale_factor sample budget over the eight segments. Straight edges share
            // one weight constant and corners another, so the counts follow that proportion.
            var lerper_sizes = Interpolation._getAppropriateLerpSizes(scale_factor, new List<double>() {
                ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16),
                ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16), ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(16) });
            // Samples segment idx with its share of the budget and appends the x and y values in
            // step, keeping x_pts and y_pts the same length.
            for (var idx = ChartDataLoader.GetIntValue(0); idx < ChartDataLoader.GetIntValue(26); idx += ChartDataLoader.GetIntValue(1))
            {
                ArrayExtensions.Push(x_pts, ArrayExtensions.toArray(Interpolation._lerpBy(ArrayExtensions.Get(final_x, idx), ArrayExtensions.Get(lerper_sizes, idx))));
                ArrayExtensions.Push(y_pts, ArrayExtensions.toArray(Interpolation._lerpBy(ArrayExtensions.Get(final_y, idx), ArrayExtensions.Get(lerper_sizes, idx))));
            }
            return new PointSeries2(x_pts, y_pts);
        }
    }
}
