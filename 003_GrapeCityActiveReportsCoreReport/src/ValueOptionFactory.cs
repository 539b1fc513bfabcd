/*
 * Turns numbers and unit-suffixed strings into Dimension length values. _parseValueWithUnit takes
 * a numeric match from a trimmed, lower-cased string and accepts it only when the text after it
 * equals the expected unit. The string parsers try suffixed forms first, then a bare number, and
 * hand results to the builders at the end. Each builder creates a LengthValue with a fixed type
 * code. A bare number becomes a pixel or a percentage value depending on range bounds.
 */
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueOptionFactory
    {
        public static double _parseValueWithUnit(string value, string unit)
        {
            PatternMatcher re;
            PatternMatch match = default(PatternMatch);
            // Trimming and lower-casing apply only to the input; the unit argument is compared
            // exactly as passed.
            value = StringExtensions.toLowerCase(StringExtensions.trim(value));
            re = new PatternMatcher(TextResources.DecodeText("", 62600), "");
            match = StringExtensions.match(value, re);
            // The numeric part is the first match element, and the text after its length must
            // equal unit exactly. For example, with unit "em", input " 12EM " becomes "12em"; if
            // the match is "12", the tail "em" equals the unit and 12 is parsed, while "12emx"
            // fails. Failures return the fallback value, which callers test with isNaN.
            return ((match == null
                    || StringExtensions.slice(value, ArrayExtensions.Get((List<string>)match, ChartDataLoader.GetIntValue(0)).Length) != unit) ? ChartDataLoader.GetDoubleValue(2) : DoubleHelper.parseFloat(ArrayExtensions.Get((List<string>)match, ChartDataLoader.GetIntValue(0))));
        }
        /// <summary>
        /// Numbers inside the normal range become percentages. A value below the minimum, above the
        /// maximum, or equal to an exclusive bound becomes a pixel value, and a null bound is not
        /// checked. Example: with min 0 inclusive and no max, -5 gives pixels, while 0 and 0.5 give
        /// percentages. NaN yields null.
        /// </summary>
        public static Dimension _parseNumberPixelPercentageValueOption(double value
            , System.Nullable<JsonElement> option, double? normalMinClosedValue, double? normalMaxClosedValue, bool minIsInclusive, bool maxIsInclusive)
        {
            if (!DoubleHelper.isNaN(value))
            {
                if (normalMinClosedValue != null)
                {
                    if (value < normalMinClosedValue)
                        return _pixelValueOption(value, option);
                    if ((!minIsInclusive
                            && value == normalMinClosedValue))
                        return _pixelValueOption(value, option);
                }
                if (normalMaxClosedValue != null)
                {
                    if (value > normalMaxClosedValue)
                        return _pixelValueOption(value, option);
                    if ((!maxIsInclusive
                            && value == normalMaxClosedValue))
                        return _pixelValueOption(value, option);
                }
                return _percentageValueOption(value, option);
            }
            return null;
        }
        /// <summary>
        /// Order matters. The first suffix yields pixels, and a number with the second suffix is
        /// divided by a constant before it becomes a percentage. Only a bare number reaches the
        /// range test, and anything else returns null.
        /// </summary>
        public static Dimension _parseStringPixelPercentageValueOption(string value
            , System.Nullable<JsonElement> option, double? normalMinClosedValue, double? normalMaxClosedValue, bool minIsInclusive, bool maxIsInclusive)
        {
            double px = _parseValueWithUnit(value, TextResources.DecodeText("", 58721));
            if (!DoubleHelper.isNaN(px))
            {
                return _pixelValueOption(px, option);
            }
            double percentage = _parseValueWithUnit(value, TextResources.DecodeText("", 59830));
            if (!DoubleHelper.isNaN(percentage))
            {
                return _percentageValueOption(percentage / ChartDataLoader.GetDoubleValue(27), option);
            }
            // An empty unit means nothing may follow the numeric match.
            double number = _parseValueWithUnit(value, "");
            if (!DoubleHelper.isNaN(number))
            {
                return _parseNumberPixelPercentageValueOption(number, option, normalMinClosedValue
                    , normalMaxClosedValue, minIsInclusive, maxIsInclusive);
            }
            return null;
        }
        /// <summary>
        /// Accepts a suffixed or a bare number and returns a pixel value either way; returns null
        /// when neither form parses.
        /// </summary>
        public static Dimension _parseStringPixelValueOption(string value, System.Nullable<JsonElement> option)
        {
            double px = _parseValueWithUnit(value, TextResources.DecodeText("", 61088));
            if (!DoubleHelper.isNaN(px))
            {
                return _pixelValueOption(px, option);
            }
            px = _parseValueWithUnit(value, "");
            if (!DoubleHelper.isNaN(px))
            {
                return _pixelValueOption(px, option);
            }
            return null;
        }
        /// <summary>
        /// The three builders differ only in the type code cast to ValueOptionType. Each attaches
        /// the option data with _setOption and stores the value as given, without range checks.
        /// </summary>
        public static Dimension _starValueOption(double value, System.Nullable<JsonElement> option)
        {
            var pV = new LengthValue(default(JsonElement?), default(bool?));
            pV._setOption(option);
            pV.type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(27);
            pV.value = value;
            return pV;
        }
        public static Dimension _pixelValueOption(double value, System.Nullable<JsonElement> option = null)
        {
            var pV = new LengthValue(default(JsonElement?), default(bool?));
            pV._setOption(option);
            pV.type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(14);
            pV.value = value;
            return pV;
        }
        public static Dimension _percentageValueOption(double value, System.Nullable<JsonElement> option = null)
        {
            var pV = new LengthValue(default(JsonElement?), default(bool?));
            pV._setOption(option);
            pV.type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(3);
            pV.value = value;
            return pV;
        }
    }
}
