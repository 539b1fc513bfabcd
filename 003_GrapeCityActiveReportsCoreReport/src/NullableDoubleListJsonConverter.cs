/*
 * Reads a list of nullable doubles from a single number, a delimited string or an array, and null
 * gives an empty list. In string form, each trimmed piece that passes a pattern check is parsed
 * with DoubleHelper.parseInt, and any other piece adds a null entry. Array elements each go
 * through their own NullableDoubleConverter.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Text.Json;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableDoubleListJsonConverter : JsonConverterBase<List<double?>>
    {
        public NullableDoubleListJsonConverter(bool strictMode) : base(strictMode) {}

        public override List<double?> _fromJson(JsonElement json, ExpressionOptions options)
        {
            var result = new List<double?>();
            if (JsonElementReader.IsNull(json))
            {
                return new List<double?>();
            }

            if (JsonElementReader.IsNumber(json))
            {
                result.Push(JsonElementReader.GetNumber(json));
            }
            else if (JsonElementReader.IsString(json))
            {
                foreach (string part in StringExtensions.split(JsonElementReader.GetText(json), TextResources.DecodeText("", 63413)))
                {
                    string item = StringExtensions.trim(part);
                    // Empty pieces skip the pattern test and become null, so the result keeps one
                    // entry per piece of the source string.
                    if (item != "" && new PatternMatcher(TextResources.DecodeText("", 57591), "").test(item))
                    {
                        result.Push(DoubleHelper.parseInt(item, ChartDataLoader.GetIntValue(6)));
                    }
                    else
                    {
                        result.Push((double?)null);
                    }
                }
            }
            else if (JsonElementReader.IsArray(json))
            {
                foreach (var item in JsonElementReader.GetArray(json))
                {
                    // A fresh NullableDoubleConverter is built per element, with this converter's
                    // strictMode and a null default, so element errors are reported by that
                    // converter with the error code it was given.
                    result.Push(new NullableDoubleConverter(strictMode, null, false, (ErrorCode)ChartDataLoader.GetIntValue(20))._fromJson(item, options));
                }
            }
            else
            {
                ThrowConversionError(json, options, ErrorCode.WrongDataType);
            }

            return result;
        }
    }
}
