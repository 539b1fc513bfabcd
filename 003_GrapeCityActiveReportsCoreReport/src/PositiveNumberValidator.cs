/*
 * Accepts a nullable double only when it is present, not NaN and passes two comparisons against a
 * lower and an upper bound read from ChartDataLoader. Anything else, null included, is reported
 * and returns null.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PositiveNumberValidator : ValidatorBase<double?>
    {
        public PositiveNumberValidator(bool strictMode) : base(strictMode)
        {
        }
        public override double? validate(double? value, string propertyName, object owner)
        {
            if (value.HasValue && !DoubleHelper.isNaN(value))
            {
                double lower = ChartDataLoader.GetDoubleValue(0);
                double? number = value;
                // Each comparison becomes 0 when the bound holds or 1 when it fails, and that
                // result is checked against a ChartDataLoader value before moving on to the upper
                // bound.
                if ((lower <= number.GetValueOrDefault() ? 0 : 1) == ChartDataLoader.GetIntValue(0) && number.HasValue)
                {
                    double upper = ChartDataLoader.GetIntValue(1);
                    if ((number.GetValueOrDefault() <= upper ? 0 : 1) == ChartDataLoader.GetIntValue(0) && number.HasValue)
                    {
                        return value;
                    }
                }
            }
            this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
            return null;
        }
    }
}
