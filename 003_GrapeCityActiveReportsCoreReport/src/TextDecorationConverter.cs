/*
 * Reads text decoration settings from a JSON string of tokens, an integer bit set, or an object,
 * producing TextDecorationOptions with overline, lineThrough and underline. The string form sets
 * only the flags it names and leaves the others null, the number form sets all three, and the
 * object form is handed to OptionHelper.ApplyOption. Null returns null, and any other kind is
 * reported.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextDecorationConverter : CollectionJsonConverter<global::TextDecorationOptions>
    {
        public TextDecorationConverter(bool strict)
            : base(strict)
        {
        }

        public override global::TextDecorationOptions _fromJson(System.Text.Json.JsonElement element, ExpressionOptions options)
        {
            System.Nullable<System.Text.Json.JsonElement> source = default;
            bool lineThroughFlag = default, underlineFlag = default;
            if (JsonElementReader.IsNull(new System.Nullable<System.Text.Json.JsonElement>(element)))
            {
                return null;
            }

            if (JsonElementReader.IsString(element))
            {
                string text = JsonElementReader.GetText(element);
                System.Nullable<bool> overline = new System.Nullable<bool>();
                System.Nullable<bool> lineThrough = new System.Nullable<bool>();
                System.Nullable<bool> underline = new System.Nullable<bool>();
                // The text is split on a separator from TextResources with a limit from
                // ChartDataLoader, and each part is trimmed before matching, so spaces around
                // tokens are tolerated.
                foreach (var part in StringExtensions.split(text, TextResources.DecodeText("", 63042), ChartDataLoader.GetDoubleValue(28)))
                {
                    string token = StringExtensions.trim(part);
                    if (token == TextResources.DecodeText("", 60018))
                    {
                        // Every matched token sets its flag to the same ChartDataLoader-derived
                        // value, so repeating a token changes nothing.
                        overline = new System.Nullable<bool>(ChartDataLoader.GetIntValue(1) != 0);
                    }
                    else if (token == TextResources.DecodeText("", 62290))
                    {
                        lineThrough = new System.Nullable<bool>(ChartDataLoader.GetIntValue(1) != 0);
                    }
                    else if (token == TextResources.DecodeText("", 62266))
                    {
                        underline = new System.Nullable<bool>(ChartDataLoader.GetIntValue(1) != 0);
                    }
                    else
                    {
                        // An unknown token reports the whole element, not just the token; if that
                        // call returns, the loop goes on with the remaining parts.
                        ThrowConversionError(element, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
                    }
                }

                source = default(System.Nullable<System.Text.Json.JsonElement>);
                return new TextDecorationOptions(source, options.strictMode) { overline = overline, lineThrough = lineThrough, underline = underline };
            }

            if (JsonElementReader.IsNumber(element))
            {
                // Each flag masks the integer with its own ChartDataLoader value and is set when
                // the masked result, compared unsigned, exceeds ChartDataLoader.GetIntValue(0);
                // the unsigned cast makes a negative masked result count as set.
                bool overlineFlag = (uint)(JsonElementReader.GetInteger(element) & ChartDataLoader.GetIntValue(1)) > (uint)ChartDataLoader.GetIntValue(0);
                source = default(System.Nullable<System.Text.Json.JsonElement>);
                lineThroughFlag = (uint)(JsonElementReader.GetInteger(element) & ChartDataLoader.GetIntValue(3)) > (uint)ChartDataLoader.GetIntValue(0);
                underlineFlag = (uint)(JsonElementReader.GetInteger(element) & ChartDataLoader.GetIntValue(21)) > (uint)ChartDataLoader.GetIntValue(0);
                return new TextDecorationOptions(source, options.strictMode) { overline = new System.Nullable<bool>(overlineFlag), lineThrough = new System.Nullable<bool>(lineThroughFlag), underline = new System.Nullable<bool>(underlineFlag) };
            }

            if (JsonElementReader.IsObject(element))
            {
                source = default(System.Nullable<System.Text.Json.JsonElement>);
                return OptionHelper.ApplyOption<TextDecorationOptions>(new TextDecorationOptions(source, options.strictMode), new System.Nullable<System.Text.Json.JsonElement>(element), options);
            }

            // Booleans, arrays and other kinds reach here and return null if the error call
            // returns.
            ThrowConversionError(element, options, (GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17));
            return null;
        }
    }
}
