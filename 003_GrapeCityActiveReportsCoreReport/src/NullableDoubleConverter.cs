/*
 * Reads one JSON value as a nullable double. A JSON null gives the configured default. A valid
 * number is returned. Any other value, or a non-integer when integerOnly is set, raises a
 * conversion error and then falls back to the default.
 */
using System.Text.Json;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableDoubleConverter : JsonConverterBase<double?>
    {
        private double? defaultValue;

        private ErrorCode errorCode;

        private bool integerOnly;

        public NullableDoubleConverter(bool strictMode, double? defaultValue = null, bool integerOnly = false, ErrorCode errorCode = ErrorCode.LegalNumberValueRequired) : base(strictMode)
        {
            this.defaultValue = defaultValue;
            this.errorCode = errorCode;
            this.integerOnly = integerOnly;
        }

        public override double? _fromJson(JsonElement element, ExpressionOptions options)
        {
            // A JSON null is not an error: the default is returned without reporting anything.
            if (JsonElementReader.IsNull(new JsonElement?(element))) return defaultValue;

            if (JsonElementReader.IsNumber(element))
            {
                double number = JsonElementReader.GetNumber(element);
                // The integer check uses its own error code, which is separate from the configured
                // one.
                if (integerOnly && !MathHelpers._isInteger(number))
                {
                    ThrowConversionError(element, options, (ErrorCode)ChartDataLoader.GetIntValue(19));
                    return defaultValue;
                }

                // A NaN number falls through to the same error as a non-numeric value such as a
                // string or an object. In both cases errorCode is used, which defaults to
                // LegalNumberValueRequired.
                if (!DoubleHelper.isNaN(number))
                {
                    return new double?(number);
                }
            }

            ThrowConversionError(element, options, errorCode);
            return defaultValue;
        }
    }
}
