/*
 * Narrows a linear value scale to optional bounds. CalculateMinMax has the calculator merge the
 * current range with min and max. GenerateTicks then updates the major ticks and rebuilds all
 * ticks from the resulting range.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ConstrainedAxisScale : LinearValueScale
    {
        private readonly double? min;
        private readonly double? max;

        public ConstrainedAxisScale(double? min, double? max, ILabelScaleCalculator calculator, ITickValueBuilder map, AxisUpdateCallback callback)
            : base(calculator, map, callback)
        {
            this.min = min;
            this.max = max;
        }

        protected override void CalculateMinMax()
        {
            IScaleRange customMinMax = this.calculator.calculateCustomMinMax(this.RangeStart, this.RangeEnd, this.min, this.max);
            // The casts to double throw if the calculator returns a null bound, so
            // calculateCustomMinMax must yield both values.
            this.RangeStart = (double)customMinMax.MinValue;
            this.RangeEnd = (double)customMinMax.MaxValue;
        }

        protected override void GenerateTicks()
        {
            // The major ticks are updated with the real end; the full
            // tick rebuild then uses RangeEnd.
            double end = this.RangeEnd;
            double start = this.RangeStart;
            this.UpdateMajorTicks(start, end);
            end = this.RangeEnd;
            this.RebuildTicks(start, end);
        }
    }
}
