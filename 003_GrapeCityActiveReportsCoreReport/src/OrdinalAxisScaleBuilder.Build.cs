namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The scale an ordinal (category) axis builds: fixed limits give a ConstrainedAxisScale, else a plain LinearValueScale.
    internal partial class OrdinalAxisScaleBuilder
    {
        public IAxisScale2 build(IAxis2 axis, ITickValueBuilder tickValueBuilder, IAxisScale scalePolicy = null, AxisUpdateCallback onUpdate = null)
        {
            double? min = this.GetMinimum(axis);
            double? max = this.GetMaximum(axis);
            if (min.HasValue || max.HasValue)
                return new ConstrainedAxisScale(min, max, scalePolicy as ILabelScaleCalculator, tickValueBuilder, onUpdate);
            return new LinearValueScale(scalePolicy as ILabelScaleCalculator, tickValueBuilder, onUpdate);
        }
    }
}
