/*
 * Builds a linear scale whose range can be pinned by optional bounds and force flags.
 * ExpandDegenerateRange runs the base expansion and records the outcome in the expanded flag,
 * which is false until then. That flag decides whether ComputeMajorUnit rescales the range and
 * whether nice rounding is skipped. UpdateMinMax has the calculator merge the range with the
 * bounds and flags. GenerateTicks delegates to the calculator only when both bounds are valid.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CustomAxisScale : LinearScale
    {
        private readonly double? min;
        private readonly double? max;
        private readonly bool forceMin;
        private readonly bool forceMax;

        /// <summary>
        /// When true, later steps skip the custom unit rescaling and keep the start unrounded.
        /// </summary>
        private bool expanded;

        public CustomAxisScale(double? min, double? max, bool forceMin, bool forceMax, ILinearScaleCalculator calculator, ITickValueBuilder map)
            : base(calculator, map)
        {
            this.expanded = false;
            this.forceMin = forceMin;
            this.max = max;
            this.min = min;
            this.forceMax = forceMax;
        }

        protected override bool ExpandDegenerateRange()
        {
            this.expanded = base.ExpandDegenerateRange();
            // If the base did not expand the range, the configured bounds overwrite the start and
            // end; an expanded range is kept as is.
            if (!this.expanded)
            {
                if (this.min.HasValue)
                {
                    this.RangeStart = (double)this.min.Value;
                }
                if (this.max.HasValue)
                {
                    this.RangeEnd = (double)this.max.Value;
                }
            }
            return this.expanded;
        }

        protected override double ComputeMajorUnit(double unit, double range)
        {
            if (!this.expanded)
            {
                double num = 0.0;
                // This counts how often the range divides by 36 and snaps the quotient down to 31,
                // 16 or 1, times 6 to that count. For example, 100 gives count 1 and quotient 2,
                // so the range becomes 6. A range of 20 becomes 16, and values below 1 pass
                // through unchanged.
                while (range >= 36.0)
                {
                    num += 1.0;
                    range = (double)MathHelper.floor((double?)(range / 36.0));
                }
                if (range >= 31.0)
                {
                    range = (double)(31.0 * MathHelper.pow(6.0, (double?)num));
                }
                else if (range >= 16.0)
                {
                    range = (double)(16.0 * MathHelper.pow(6.0, (double?)num));
                }
                else if (range >= 1.0)
                {
                    range = (double)(1.0 * MathHelper.pow(6.0, (double?)num));
                }
            }
            return base.ComputeMajorUnit(unit, range);
        }

        protected override double CalculateNiceMin(double start, double unit)
        {
            // An explicit minimum, a forced minimum or an expanded range keeps the start exactly
            // as given.
            if (this.min.HasValue || this.forceMin || this.expanded)
            {
                return start;
            }
            return base.CalculateNiceMin(start, unit);
        }

        protected override double ComputeNiceMax(double end, double unit)
        {
            if (this.max.HasValue || this.forceMax)
            {
                return end;
            }
            // With no major unit (NaN), an expanded range also keeps its end unrounded.
            if (DoubleHelper.isNaN(this._getMajorUnit()) && this.expanded)
            {
                return end;
            }
            return base.ComputeNiceMax(end, unit);
        }

        protected override void UpdateMinMax()
        {
            // Unlike the other bounded scales, this one also passes the force flags to the
            // calculator.
            IScaleRange customMinMax = this.calculator.calculateCustomMinMax(this.RangeStart, this.RangeEnd, this.min, this.max, this.forceMin, this.forceMax);
            this.RangeStart = (double)customMinMax.MinValue;
            this.RangeEnd = (double)customMinMax.MaxValue;
        }

        protected override List<double> GenerateTicks(double? min, double? max, double start, double unit)
        {
            List<double> result = new List<double>();
            // Ticks are built only when both bounds are present and not NaN; otherwise the result
            // is an empty list.
            if (min.HasValue && !DoubleHelper.isNaN(min) && max.HasValue && !DoubleHelper.isNaN(max))
            {
                result = this.calculator.calculateTicks(min, max, start, unit);
            }
            return result;
        }
    }
}
