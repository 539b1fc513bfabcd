/*
 * Validates a non-nullable double by passing it to a NullableDoubleValidator with inclusive
 * bounds. A rejected value becomes a thrown ChartFormatException instead of null.
 */
using System;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DoubleValidator : ValidatorBase<double>
    {
        private NullableDoubleValidator validator;

        public DoubleValidator(bool strictMode, double? minimum = null, double? maximum = null, bool clampToRange = false, bool integerOnly = false) : base(strictMode)
        {
            validator = new NullableDoubleValidator(strictMode, minimum, maximum, clampToRange, integerOnly, false, false);
        }

        public override double validate(double value, string propertyName, object owner)
        {
            double? result = validator.validate(new double?(value), propertyName, owner);
            // The input always has a value, so null here means the inner validator rejected it.
            // That happens for NaN, for a non-integer when integerOnly is set, or for a value out
            // of range when clampToRange is off. For example, minimum 0 without clamping makes -1
            // throw; with clamping it returns 0.
            if (!result.HasValue)
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
            }

            return result.Value;
        }
    }
}
