/*
 * Accepts a nullable double only when it is not NaN and is above a threshold read from
 * ChartDataLoader. A missing value returns null silently, while a rejected one is reported and
 * also becomes null.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FiniteNumberValidator : ValidatorBase<double?>
    {
        public FiniteNumberValidator(bool strictMode) : base(strictMode)
        {
        }
        public override double? validate(double? value, string propertyName, object owner)
        {
            if (!value.HasValue)
            {
                return null;
            }
            // NaN is excluded first because it compares false with every number.
            if (!DoubleHelper.isNaN(value) && value.Value > ChartDataLoader.GetDoubleValue(0))
            {
                return value;
            }
            this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(18), Array.Empty<object>());
            return null;
        }
    }
}
