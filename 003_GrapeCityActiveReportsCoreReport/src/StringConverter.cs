/*
 * Reads one JSON value as a string. A JSON null gives null and a JSON string gives its text. Any
 * other value raises a conversion error, and null is returned if the call returns.
 */
using System.Text.Json;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StringConverter : JsonConverterBase<string>
    {
        public StringConverter(bool strictMode) : base(strictMode)
        {
        }

        public override string _fromJson(JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(new JsonElement?(element))) return null;

            if (JsonElementReader.IsString(element))
            {
                return JsonElementReader.GetText(element);
            }

            // Numbers, booleans, arrays and objects are not turned into text; they are rejected
            // here.
            ThrowConversionError(element, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
            return null;
        }
    }
}
