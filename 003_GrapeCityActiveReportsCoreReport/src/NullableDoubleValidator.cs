/*
 * Validates a nullable double against an integer rule and optional lower and upper bounds, each of
 * which can be inclusive or exclusive. Each failure is reported through ReportErrors. An
 * out-of-range value is moved to the bound when clampToRange is set; in every other failing case
 * the result is null.
 */
using System;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableDoubleValidator : ValidatorBase<double?>
    {
        private readonly double? minimum;

        private readonly double? maximum;

        private readonly bool clampToRange;

        private readonly bool integerOnly;

        private readonly bool minimumExclusive;

        private readonly bool maximumExclusive;

        public NullableDoubleValidator(bool strictMode, double? minimum = null, double? maximum = null, bool clampToRange = false, bool integerOnly = false, bool minimumExclusive = false, bool maximumExclusive = false) : base(strictMode)
        {
            this.minimum = minimum;
            this.maximum = maximum;
            this.clampToRange = clampToRange;
            this.integerOnly = integerOnly;
            this.minimumExclusive = minimumExclusive;
            this.maximumExclusive = maximumExclusive;
        }

        public override double? validate(double? value, string propertyName, object owner)
        {
            // A missing value is passed through as null and no error is reported.
            if (!value.HasValue) return null;

            // Every check sits inside this NaN guard. A NaN is reported with its value and
            // rejected without clamping.
            if (!DoubleHelper.isNaN(value))
            {
                if (integerOnly && !MathHelpers._isInteger(value.Value))
                {
                    this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(19), Array.Empty<object>());
                    return null;
                }

                // An exclusive minimum also rejects the bound itself. Each mode reports its own
                // error code and passes the bound as the message argument.
                if (minimum.HasValue && (minimumExclusive ? value <= minimum : value < minimum))
                {
                    if (minimumExclusive)
                    {
                        this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(57), new object[] { minimum });
                    }
                    else
                    {
                        this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(25), new object[] { minimum });
                    }

                    // After clamping, the maximum check below still runs on the new value. With
                    // minimum 0 and maximum 10, -3 becomes 0 and 15 becomes 10.
                    if (clampToRange)
                    {
                        value = minimum;
                    }
                    else
                    {
                        return null;
                    }
                }

                // The upper bound follows the lower one: the comparison and the error code depend
                // on whether it is exclusive.
                if (maximum.HasValue && (maximumExclusive ? value >= maximum : value > maximum))
                {
                    if (maximumExclusive)
                    {
                        this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(56), new object[] { maximum });
                    }
                    else
                    {
                        this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(26), new object[] { maximum });
                    }

                    if (clampToRange)
                    {
                        value = maximum;
                    }
                    else
                    {
                        return null;
                    }
                }

                return value;
            }

            // This is reached only for NaN, since every non-NaN path returns earlier.
            this.ReportErrors<double?>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(20), new object[] { value });
            return null;
        }
    }
}
