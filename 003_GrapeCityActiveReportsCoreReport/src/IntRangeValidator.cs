/*
 * Checks a nullable int against optional inclusive bounds. A missing value returns the configured
 * default. A value below minValue or above maxValue is reported with the violated bound as the
 * message argument. It then becomes that bound when clampToBounds is set, or the default
 * otherwise.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class IntRangeValidator : ValidatorBase<int?>
    {
        private readonly int? defaultValue;
        private readonly int? minValue;
        private readonly int? maxValue;
        private bool clampToBounds;
        public IntRangeValidator(bool strictMode, int? defaultValue = default, int? minValue = default, int? maxValue = default, bool clampToBounds = false) : base(strictMode)
        {
            this.defaultValue = defaultValue;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.clampToBounds = clampToBounds;
        }
        public override int? validate(int? value, string propertyName, object owner)
        {
            if (!value.HasValue)
            {
                return defaultValue;
            }
            // With minValue 0, maxValue 10 and clampToBounds true, an input of -5 reports the
            // minimum error and returns 0, and 12 returns 10. With clampToBounds false both return
            // defaultValue, which may itself be null.
            if (minValue.HasValue && value.Value < minValue.Value)
            {
                object[] args = new object[ChartDataLoader.GetIntValue(1)];
                args[ChartDataLoader.GetIntValue(0)] = minValue;
                this.ReportErrors<int?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(25), args);
                return clampToBounds ? minValue : defaultValue;
            }
            if (maxValue.HasValue && value.Value > maxValue.Value)
            {
                object[] args = new object[ChartDataLoader.GetIntValue(1)];
                args[ChartDataLoader.GetIntValue(0)] = maxValue;
                this.ReportErrors<int?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(26), args);
                return clampToBounds ? maxValue : defaultValue;
            }
            return value;
        }
    }
}
