/*
 * Converts a JSON object into a chart option created by a configured option name through
 * OptionHelper. JSON null gives null. Flags control whether any properties cause a null result,
 * and whether a non-object value still produces an empty option after the error is raised.
 */
using System.Text.Json;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ObjectConverter : CollectionJsonConverter<IChartOption>
    {
        private string optionName;

        private bool nullWhenHasProperties;

        private bool createOnError;

        private ErrorCode errorCode;

        public ObjectConverter(bool strictMode, string optionName, bool nullWhenHasProperties = false, bool createOnError = false, ErrorCode errorCode = ErrorCode.UnexpectedValue) : base(strictMode)
        {
            this.optionName = optionName;
            this.nullWhenHasProperties = nullWhenHasProperties;
            this.createOnError = createOnError;
            this.errorCode = errorCode;
        }

        public override IChartOption _fromJson(JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(new JsonElement?(element))) return null;

            // This check runs before the object check. When the flag is set, an element with any
            // property yields null without raising an error.
            if (nullWhenHasProperties && JsonElementReader.HasAnyProperty(element)) return null;

            if (!JsonElementReader.IsObject(element))
            {
                ThrowConversionError(element, options, errorCode);
                // After ThrowConversionError returns, createOnError decides between null and an
                // option created by name with no JSON element.
                if (!createOnError)
                {
                    return null;
                }

                return OptionHelper.CreateByName<IChartOption>(optionName, default(JsonElement?), options);
            }

            return OptionHelper.CreateByName<IChartOption>(optionName, new JsonElement?(element), options);
        }
    }
}
