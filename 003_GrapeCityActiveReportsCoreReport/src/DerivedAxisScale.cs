/*
 * Applies optional fixed bounds to a date-time axis, as built by TimeAxisScaleBuilder when either
 * bound is a constant. RecalculateMinMax has the calculator merge the current range with min and
 * max. It then aligns both ends to the axis's actual date mode.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DerivedAxisScale : DateTimeValueAxis
    {
        private readonly double? min;
        private readonly double? max;

        public DerivedAxisScale(double? min, double? max, IDateScaleCalculator calculator, ITickValueBuilder map)
            : base(calculator, map)
        {
            this.min = min;
            this.max = max;
        }

        protected override void RecalculateMinMax()
        {
            IScaleRange customMinMax = this.calculator.calculateCustomMinMax(this.RangeStart, this.RangeEnd, this.min, this.max);
            this.RangeEnd = this.AlignToDateMode((double)customMinMax.MaxValue, this.GetActualDateMode());
            this.RangeStart = this.AlignToDateMode((double)customMinMax.MinValue, this.GetActualDateMode());
        }
    }

}
