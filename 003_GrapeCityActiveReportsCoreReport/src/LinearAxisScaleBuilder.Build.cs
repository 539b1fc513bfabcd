namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The scale a linear axis builds: fixed limits of the axis option give a CustomAxisScale, else a plain LinearScale.
    internal partial class LinearAxisScaleBuilder
    {
        public IAxisScale2 build(IAxis2 axis, ITickValueBuilder tickValueBuilder, IAxisScale scalePolicy = null, AxisUpdateCallback onUpdate = null)
        {
            double? min = this.GetMin(axis);
            double? max = this.GetMax(axis);
            if (min.HasValue || max.HasValue)
                return new CustomAxisScale(min, max, false, false, scalePolicy as ILinearScaleCalculator, tickValueBuilder);
            return new LinearScale(scalePolicy as ILinearScaleCalculator, tickValueBuilder);
        }
    }
}
