namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;

    // The axis option's settings that the scale takes when the axis builds it: reversed and origin.
    internal abstract partial class AxisView<T0, T1>
    {
        protected virtual bool ReadReversedOption()
        {
            return axisDefinition._option.reversed ?? false;
        }

        /// <summary>
        /// For an axis without a scale of its own: where it crosses the other axis, its own origin, else the
        /// other axis's minimum.
        /// </summary>
        public void _adjustOrigin(IAxis2 option, IAxisView axisView)
        {
            actualOrigin = GetOrigin() ?? axisView._scaleModel._minimum;
        }

        private void ApplyScaleOptions(IAxisScale2 scale, ValueScaleType scaleType, IAxis2 option)
        {
            if (option.origin.HasValue)
            {
                scale._setOrigin(option.origin.Value);
            }
        }
    }
}
