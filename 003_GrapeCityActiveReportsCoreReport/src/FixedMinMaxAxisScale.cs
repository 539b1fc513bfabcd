/*
 * Keeps a logarithmic scale's explicit bounds intact. When a minimum or maximum is given, nice
 * rounding for that end is skipped. UpdateMinMax has the calculator merge the range with the
 * bounds.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FixedMinMaxAxisScale : LogScale
    {
        private readonly double? min;
        private readonly double? max;

        public FixedMinMaxAxisScale(double logBase, double? min, double? max, ILogScaleCalculator calculator, ITickValueBuilder map)
            : base(logBase, calculator, map)
        {
            this.min = min;
            this.max = max;
        }

        /// <summary>
        /// A null bound falls back to the base log-scale rounding for that end only.
        /// </summary>
        protected override double CalculateNiceMin(double start) => this.min.HasValue ? start : base.CalculateNiceMin(start);

        protected override double ComputeNiceMax(double end) => this.max.HasValue ? end : base.ComputeNiceMax(end);

        protected override void UpdateMinMax()
        {
            IScaleRange customMinMax = this.calculator.calculateCustomMinMax(this.RangeStart, this.RangeEnd, this.min, this.max);
            this.RangeStart = (double)customMinMax.MinValue;
            this.RangeEnd = (double)customMinMax.MaxValue;
        }
    }
}
