/*
 * Accepts an animation setting only when its duration exceeds a threshold read from
 * ChartDataLoader. Otherwise it reports the duration and returns null, and a null setting passes
 * through without an error.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DurationValidator : ValidatorBase<IScaledAnimation>
    {
        public DurationValidator(bool strictMode) : base(strictMode)
        {
        }
        public override IScaledAnimation validate(IScaledAnimation value, string propertyName, object owner)
        {
            if (value == null)
            {
                return null;
            }
            if (value.duration > ChartDataLoader.GetDoubleValue(0))
            {
                return value;
            }
            // The whole animation object is dropped, not just its duration.
            this.ReportErrors<double>(value.duration, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(18), Array.Empty<object>());
            return null;
        }
    }
}
