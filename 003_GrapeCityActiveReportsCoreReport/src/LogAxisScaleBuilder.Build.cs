namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The scale a logarithmic axis builds, on the axis option's logBase (10 when unset): fixed limits give a
    // FixedMinMaxAxisScale, else a plain LogScale.
    internal partial class LogAxisScaleBuilder
    {
        public IAxisScale2 build(IAxis2 axis, ITickValueBuilder tickValueBuilder, IAxisScale scalePolicy = null, AxisUpdateCallback onUpdate = null)
        {
            double logBase = axis.logBase ?? 10;
            double? min = this.GetMin(axis);
            double? max = this.GetMax(axis);
            if (min.HasValue || max.HasValue)
                return new FixedMinMaxAxisScale(logBase, min, max, scalePolicy as ILogScaleCalculator, tickValueBuilder);
            return new LogScale(logBase, scalePolicy as ILogScaleCalculator, tickValueBuilder);
        }
    }
}
