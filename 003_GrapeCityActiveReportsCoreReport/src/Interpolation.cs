/*
 * Evaluates one-dimensional straight and Bezier segments and decides how many samples each segment
 * of an outline gets. _getAppropriateLerpSizes splits a total sample budget across segments in
 * proportion to weights. _lerpBy then samples a single segment at that count, and the nested
 * _linear, _quadBezier and _cubicBezier calls evaluate curves by repeated linear interpolation.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// One-coordinate cubic Bezier segment defined by four control values; Lerp evaluates it at a
    /// position through Interpolation._cubicBezier.
    /// </summary>
    internal class CubicSegment : IInterpolator2
    {
        public double ControlPoint1 { get; private set; }
        public double ControlPoint2 { get; private set; }
        public double ControlPoint3 { get; private set; }
        public double ControlPoint4 { get; private set; }
        public CubicSegment(double p1, double p2, double p3, double p4)
        {
            this.ControlPoint1 = p1;
            this.ControlPoint2 = p2;
            this.ControlPoint3 = p3;
            this.ControlPoint4 = p4;
        }
        public double Lerp(double value)
        {
            return Interpolation._cubicBezier(ControlPoint1, ControlPoint2, ControlPoint3, ControlPoint4, value);
        }
    }


    internal class Interpolation
    {
        public static double _linear(double from, double to, double position) {
            return from + (to - from) * position;
        }

        /// <summary>
        /// Interpolates the two legs and then interpolates between the results. For example, from
        /// 0, main 10, to 10 at position 0.5 gives the legs 5 and 10, which yield 7.5.
        /// </summary>
        public static double _quadBezier(double from, double main, double to, double position) {
            return _linear(_linear(from, main, position), _linear(main, to, position), position);
        }

        /// <summary>
        /// Reduces the cubic to a quadratic over three interpolated points at the same position.
        /// </summary>
        public static double _cubicBezier(double from, double main1, double main2, double to, double position) {
            return _quadBezier(_linear(from, main1, position), _linear(main1, main2, position), _linear(main2, to, position), position);
        }

        /// <summary>
        /// Returns the position step for a requested sample count. Counts below the threshold
        /// constant get a fixed step, and larger counts get a step that shrinks as the count grows.
        /// </summary>
        static double _ratioOfPerimeter(double size)
        {
            if (size < ChartDataLoader.GetDoubleValue(28)) return ChartDataLoader.GetDoubleValue(1);
            return ChartDataLoader.GetDoubleValue(1) / (size - ChartDataLoader.GetDoubleValue(1));
        }

        /// <summary>
        /// Normalizes the weights to fractions of their sum and floors each fraction's share of
        /// scale_factor. For example, weights 1 and 3 with a budget of 10 give 2 and 7, leaving a
        /// remainder of 1.
        /// </summary>
        public static List<double> _getAppropriateLerpSizes(double scale_factor, List<double> lerper_sizes) {
            var lerper_sum = ArrayExtensions.reduce<double>(lerper_sizes, (left, right) => left + right, ChartDataLoader.GetDoubleValue(0));
            var percents = ArrayExtensions.Map(lerper_sizes, size => size / lerper_sum);
            var current_sizes = new List<double>();
            foreach (var percent in percents)
            {
                ArrayExtensions.Push(current_sizes, new[] { MathHelper.floor(percent * scale_factor) });
            }
            var lerper_sum_actual = scale_factor - ArrayExtensions.reduce<double>(current_sizes, (left, right) => left + right, ChartDataLoader.GetDoubleValue(0));
            var current_sizes_length = current_sizes.Count;
            // The remainder is handed out a step at a time to entries chosen by MathHelper.random,
            // so equal inputs can give different counts on different calls.
            for (var append_size = lerper_sum_actual; append_size > ChartDataLoader.GetDoubleValue(0); append_size -= ChartDataLoader.GetDoubleValue(1)) {
                var random_pos = MathHelper.floor(MathHelper.random() * current_sizes_length);
                ArrayExtensions.Set(current_sizes, random_pos, ArrayExtensions.Get(current_sizes, random_pos) + ChartDataLoader.GetDoubleValue(1));
            }
            return current_sizes;
        }

        /// <summary>
        /// Walks the position from the lower to the upper bound constant by the step from
        /// _ratioOfPerimeter, evaluating the segment at each position.
        /// </summary>
        public static List<double> _lerpBy(IInterpolator2 lerpable, double expect_count) {
            var step = _ratioOfPerimeter(expect_count);
            var current_sizes = new List<double>();
            for (var pos_value = ChartDataLoader.GetDoubleValue(0); pos_value <= ChartDataLoader.GetDoubleValue(1); pos_value += step)
            {
                ArrayExtensions.Push(current_sizes, new[] { lerpable.Lerp(pos_value) });
            }
            // Accumulated floating-point steps can stop short of the upper bound. The end point is
            // added here only when fewer samples than expected were taken.
            if (current_sizes.Count < expect_count)
            {
                ArrayExtensions.Push(current_sizes, new[] { lerpable.Lerp(ChartDataLoader.GetDoubleValue(1)) });
            }
            return current_sizes;
        } 
    }
}
