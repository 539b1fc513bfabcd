/*
 * Turns chart color settings, written either as CSS-like strings or as JSON objects, into color
 * option objects. The string entry point tries a plain CSS color first, then two function-style
 * gradient forms, and returns the first non-null result. Each gradient form passes its
 * parenthesised arguments to a parser that builds a gradient option. That option's stops come from
 * the single color-stop parser, and for one form its position comes from the position parser. The
 * JSON entry point picks an option class from a "color" type property, or else from whether
 * "stops" or "colorStops" is present. All members are static and share no state, and a null result
 * means the input was not recognised.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// This class provides the shared functions.
    /// </summary>
    internal class ColorOptionParser
    {
        /// <summary>
        /// Convert a string to a <see cref="IColorOption"/>.
        /// </summary>
        /// <param name="value">a string to convert.</param>
        /// <param name="context">rule context.</param>
        /// <returns>a <see cref="IColorOption"/>.</returns>
        public static IColorOption _toColorOptionFromString(string value, ExpressionOptions context = null)
        {
            // A missing context is replaced with a fresh one, so the private parsers below can
            // read strictMode without null checks.
            if (context == null) context = new ExpressionOptions(null);

            value = StringExtensions.trim(value);
            // A plain CSS color is tried first; the gradient forms are attempted, in the order
            // shown, only while earlier attempts return null.
            var result1 = _toCssColorOptionFromString(value, context);
            if (result1 != null) return result1;
            // <gradient>
            var result2 = _toRadialGradientOptionFromStringGradient(value, context);
            if (result2 != null) return result2;
            var result3 = _toConicGradientOptionFromStringGradient(value, context);
            if (result3 != null) return result3;

            return null;
        }

        /// <summary>
        /// Convert a JSON object to a <see cref="IColorOption"/>.
        /// </summary>
        /// <param name="value">a JSON object to convert.</param>
        /// <param name="context">rule context.</param>
        /// <returns>a <see cref="IColorOption"/>.</returns>
        public static IColorOption _toColorOptionFromObject(System.Text.Json.JsonElement value, ExpressionOptions context)
        {
            // A "color" property decides the option type outright: when it is present, the "stops"
            // and "colorStops" checks below are never reached, even if the type is not recognised.
            if (JsonElementReader.HasProperty(value, "color"))
            {
                var type = JsonElementReader.GetProperty(value, "color");
                // The raw property is mapped to a ColorOptionType value; null means it names no
                // member and falls through to the strict-mode check.
                var type1 = ScriptOperators._toEnumValueOrNull(type, typeof(ColorOptionType));
                if (type1 != null)
                {
                    var type2 = EnumHelpers._enumValueToEnum<ColorOptionType>(type1.Value, typeof(ColorOptionType));
                    switch (type2)
                    {
                        case ColorOptionType.LinearGradient:
                            // Linear and radial types are returned only when applying the JSON
                            // produced at least one color stop; an empty stop list yields null
                            // rather than an empty gradient. The context is read here without the
                            // default the string entry point applies, so callers must supply one.
                            var linearGradient = OptionHelper.ApplyOption<GradientFillOption>(new GradientFillOption(null, context.strictMode), value, context);
                            if (linearGradient.colorStops.Count > 0)
                            {
                                return linearGradient;
                            }
                            return null;
                        case ColorOptionType.RadialGradient:
                            var radialGradient = OptionHelper.ApplyOption<GradientOptions>(new GradientOptions(null, context.strictMode), value, context);
                            if (radialGradient.colorStops.Count > 0)
                            {
                                return radialGradient;
                            }
                            return null;
                        case ColorOptionType.SweepGradient:
                            return OptionHelper.ApplyOption<ColorPatternOptions>(new ColorPatternOptions(null, context.strictMode), value, context);
                        case ColorOptionType.ConicGradient:
                            return OptionHelper.ApplyOption<ChartColorStyle>(new ChartColorStyle(null, context.strictMode), value, context);
                    }
                }

                // Reached when the type is not a ColorOptionType member, or is a member without a
                // case above; strict mode reports the raw value, otherwise the object is ignored.
                if (context.strictMode == true)
                {
                    throw new ChartException2(ErrorCode.Common_InvalidProperty_ColorType, new object[] { type });
                }

                return null;
            }

            // Without a type, "stops" selects ColorPatternOptions (as SweepGradient does) and
            // "colorStops" selects ChartColorStyle (as ConicGradient does). Because "stops" is
            // checked first, an object with both becomes ColorPatternOptions.
            if (JsonElementReader.HasProperty(value, "stops"))
            {
                return OptionHelper.ApplyOption<ColorPatternOptions>(new ColorPatternOptions(null, context.strictMode), value, context);
            }

            if (JsonElementReader.HasProperty(value, "colorStops"))
            {
                return OptionHelper.ApplyOption<ChartColorStyle>(new ChartColorStyle(null, context.strictMode), value, context);
            }

            return null;
        }

        /// <summary>
        /// Convert a string to a <see cref="IGradientStop"/>.
        /// </summary>
        /// <param name="value">a string to convert.</param>
        /// <param name="context">rule context.</param>
        /// <returns>a <see cref="IGradientStop"/>.</returns>
        public static IGradientStop _toColorStopOptionFromString(string value, ExpressionOptions context)
        {
            value = StringExtensions.trim(value);
            // The last space separates the color from an optional stop, so everything before it is
            // treated as the color; for example "red 25%" gives color red at stop 0.25.
            var backtick = StringExtensions.lastIndexOf(value, " ");
            string color = null;

            switch (backtick)
            {
                // With no space, the whole text must be a color and the stop is left null.
                case -1:
                    color = ColorUtilities._toStringColor(value, null);
                    if (color == null) break;
                    return new ColorStopOption(null, context.strictMode){color = color, stop = null};
                default:
                    color = ColorUtilities._toStringColor(StringExtensions.trim(StringExtensions.slice(value, 0, backtick)), null);
                    if (color == null) break;
                    var stopString = StringExtensions.slice(value, backtick + 1);
                    // A bare "%" keeps the color but leaves the stop null.
                    if (stopString == "%") return new ColorStopOption(null, context.strictMode){color = color, stop = null};
                    // Because the input was trimmed, the text after the last space is never empty,
                    // so reading its last character stays in range.
                    if (StringExtensions.charAt(stopString, stopString.Length - 1) == "%")
                    {
                        var stop = DoubleHelper.parseFloat(StringExtensions.slice(stopString, 0, stopString.Length - 1));
                        if (DoubleHelper.isNaN(stop)) break;
                        // Percentages are scaled to a fraction, so "40%" gives 0.4.
                        return new ColorStopOption(null, context.strictMode){color = color, stop = stop / 100};
                    }

                    // Without a percent sign the number is used as is, so "blue 0.3" gives stop
                    // 0.3.
                    var stop2 = DoubleHelper.parseFloat(stopString);
                    if (DoubleHelper.isNaN(stop2)) break;
                    return new ColorStopOption(null, context.strictMode){color = color, stop = stop2};
            }

            // A failed color lookup or a NaN stop breaks out of the switch to this null.
            return null;
        }

        /// <summary>
        /// Returns null for null input or when the converter does not recognise the text; otherwise
        /// it wraps the converted CSS color.
        /// </summary>
        private static IColorValue _toCssColorOptionFromString(string value, ExpressionOptions context)
        {
            if (value == null) return null;
            var parsedValue = ChartOptionConverter._toStringColorFromString(value);
            if (parsedValue == null) return null;
            return ColorOptionFactory._buildCssColorOptionFromCss(parsedValue);
        }

        /// <summary>
        /// The unanchored pattern captures a run of lowercase letters followed by a parenthesised
        /// argument list. The result is null unless group 1 equals the expected name; otherwise
        /// group 2 goes to the side-or-corner/angle parser, which builds a GradientFillOption.
        /// </summary>
        private static LinearGradientOption _toRadialGradientOptionFromStringGradient(string value, ExpressionOptions context)
        {
            var gradientMappedValue = StringExtensions.match(value, new PatternMatcher("([a-z]+)\\((.+)\\)", ""));
            if (gradientMappedValue == null) return null;
            if (gradientMappedValue[1] != "radial-gradient") return null;

            return _parseToRadialGradientOptionFromStringGradientArgument(gradientMappedValue[2], context);
        }

        /// <summary>
        /// Same matching as above with a different expected name; group 2 goes to the parser that
        /// builds a GradientOptions.
        /// </summary>
        private static RadialGradientOption _toConicGradientOptionFromStringGradient(string value, ExpressionOptions context)
        {
            var gradientMappedValue = StringExtensions.match(value, new PatternMatcher("([a-z]+)\\((.+)\\)", ""));
            if (gradientMappedValue == null) return null;
            if (gradientMappedValue[1] != "conic-gradient") return null;

            return _parseToConicGradientOptionFromStringGradientArgument(gradientMappedValue[2], context);
        }

        /// <summary>
        /// Splits the argument text on every whitespace character into tokens that become color
        /// stops, while a regular expression looks for a leading "from" clause followed by the rest
        /// of the text, from which the extent and position are read.
        /// </summary>
        private static RadialGradientOption _parseToConicGradientOptionFromStringGradientArgument(string value, ExpressionOptions context)
        {
            var result = new GradientOptions(null, context.strictMode);
            var splittedValue = StringExtensions.split(value, new PatternMatcher(@"\s", ""));
            // shapePattern optionally captures, after "from", either a number with an optional
            // unit or percent sign, or a run of letters and punctuation; extentPattern then
            // captures everything after the next space or plus sign.
            var shapePattern = "(?:from +((?:(?:\\d+(?:\\.\\d+)?(?:[a-z]{2,4}|%)?)|(?:[a-z\\(\\),. #%]+)))?";
            var extentPattern = "[ \\+](.+)";
            var gradientArgumentMapped = (List<string>)StringExtensions.match(value, new PatternMatcher(shapePattern + extentPattern, ""));

            if (gradientArgumentMapped != null)
            {
                // When group 2 or group 4 is present, the first token is treated as a non-color
                // prefix and removed before the stops are built.
                if (ArrayExtensions.Get(gradientArgumentMapped, 2) != null || ArrayExtensions.Get(gradientArgumentMapped, 4) != null)
                {
                    ArrayExtensions.shift(splittedValue);
                }
            }

            var colorStops = new List<IGradientStop>();
            // No token contains whitespace, so each stop built here has a null stop position.
            // Tokens that are not colors return null and are skipped, unlike in the comma-based
            // parser below.
            for (var i = 0; i < splittedValue.Count; i++)
            {
                var colorStop = _toColorStopOptionFromString(splittedValue[i], context);
                if (colorStop != null) ArrayExtensions.Push(colorStops, new[] { colorStop });
            }
            result.colorStops = colorStops;

            if (gradientArgumentMapped != null)
            {
                // Group 2 is compared with four exact strings to pick an extent keyword. The
                // bottom and left strings contain two spaces, so only text with that exact spacing
                // matches them, and any other text leaves the extent unset.
                var extent = ArrayExtensions.Get(gradientArgumentMapped, 2);
                if (extent != null)
                {
                    if (extent == "at center")
                    {
                        result.extentKeyword = GradientExtentKeyword.ClosestCorner;
                    }
                    else if (extent == "at top")
                    {
                        result.extentKeyword = GradientExtentKeyword.ClosestSide;
                    }
                    else if (extent == "at  bottom")
                    {
                        result.extentKeyword = GradientExtentKeyword.FarthestCorner;
                    }
                    else if (extent == "at  left")
                    {
                        result.extentKeyword = GradientExtentKeyword.FarthestSide;
                    }
                }

                var position = ArrayExtensions.Get(gradientArgumentMapped, 4);
                // Group 4, if present, is trimmed and turned into the two-item position list.
                if (position != null) result.position = _toGradientPositionOptionFromString(StringExtensions.trim(position), context);
            }
            return result;
        }

        private static List<IGradientStopPosition> _toGradientPositionOptionFromString(string value, ExpressionOptions context)
        {
            // Returns a horizontal item (Left or Right) and a vertical item (Top or Bottom), both
            // starting at offset 0.5, that is, centred; tokens come from splitting on single
            // spaces.
            IGradientStopPosition position = new GradientPositionItem(null, context.strictMode);
            IGradientStopPosition position2 = new GradientPositionItem(null, context.strictMode);
            position.keyword = GradientPositionKeyword.Left;
            position2.keyword = GradientPositionKeyword.Top;
            position.offset = 0.5;
            position2.offset = 0.5;
            var strPositionOption = StringExtensions.split(value, new PatternMatcher(" ", ""));
            var strPositionOptionLength = strPositionOption.Count;
            for (var i = 0; i < strPositionOptionLength; i++)
            {
                var str = strPositionOption[i];
                var offset = double.NaN;

                // A token whose first percent sign is its last character is read as a percentage,
                // and the sliced text can then no longer equal any keyword below.
                if (StringExtensions.search(str, "%") == str.Length - 1)
                {
                    str = StringExtensions.slice(str, 0, str.Length - 1);
                    offset = DoubleHelper.ToNumber(str) / 100;
                }

                if (!DoubleHelper.isNaN(offset))
                {
                    // Where a percentage goes depends on the token count and index. For example,
                    // "left 10% top 30%" gives Left 0.1 and Top 0.3. With two tokens such as "25%
                    // 75%", only 0.25 is used and the vertical item stays Top 0.5.
                    if (strPositionOptionLength == 1 || i == 0)
                    {
                        position.keyword = GradientPositionKeyword.Left;
                        position.offset = offset;
                    }
                    else if (strPositionOptionLength == 3 && i == 1)
                    {
                        // With three tokens, a middle percentage after top or bottom goes to the
                        // horizontal item, and otherwise to the vertical one.
                        if ((strPositionOption[i - 1] == "top" || strPositionOption[i - 1] == "bottom"))
                        {
                            position.offset = offset;
                        }
                        else
                        {
                            position2.offset = offset;
                        }
                    }
                    else if (strPositionOptionLength == 4)
                    {
                        // With four tokens, a percentage is assigned to the axis named by the
                        // keyword just before it.
                        if (strPositionOption[i - 1] == "left" || strPositionOption[i - 1] == "right")
                        {
                            position.offset = offset;
                        }
                        if (( strPositionOption[i - 1] == "top" || strPositionOption[i - 1] == "bottom"))
                        {
                            position2.offset = offset;
                        }
                    }
                }

                // A keyword sets its axis keyword and resets that axis offset to 0, so a keyword
                // that follows a percentage on the same axis overwrites that offset.
                if (str == "top")
                {
                    position2.keyword = GradientPositionKeyword.Top;
                    position2.offset = 0;
                }

                else if (str == "bottom")
                {
                    position2.keyword = GradientPositionKeyword.Bottom;
                    position2.offset = 0;
                }

                else if (str == "left")
                {
                    position.keyword = GradientPositionKeyword.Left;
                    position.offset = 0;
                }

                else if (str == "right")
                {
                    position.keyword = GradientPositionKeyword.Right;
                    position.offset = 0;
                }
            }

            return new List<IGradientStopPosition> { position, position2 };
        }

        /// <summary>
        /// Splits the argument text on commas with any surrounding whitespace; an optional first
        /// argument gives the angle, and the remaining arguments are color stops.
        /// </summary>
        private static LinearGradientOption _parseToRadialGradientOptionFromStringGradientArgument(string value, ExpressionOptions context)
        {
            var gradient = new GradientFillOption(null, context.strictMode);
            var splitparameter = StringExtensions.split(value, new PatternMatcher("\\s*,\\s*", ""));
            var splitparameterLength = splitparameter.Count;
            var firstParameter = splitparameter[0];

            var firstParameterFirstWord = StringExtensions.slice(firstParameter, 0, 2);
            var firstParameterAfterFirstWord = "";
            var colorStopsIndex = 0;

            // A first argument starting with "to" is lowercased, and each space-separated word is
            // capitalised and joined, so "to top right" becomes "ToTopRight" and can be looked up
            // as a GradientSideOrCorner name.
            if (firstParameterFirstWord == "to")
            {
                var firstParameterWords = StringExtensions.split(StringExtensions.toLowerCase(firstParameter), " ");
                for (var i = 0; i < firstParameterWords.Count; i++)
                {
                    firstParameterAfterFirstWord = firstParameterAfterFirstWord + StringExtensions.toUpperCase(StringExtensions.substring(firstParameterWords[i], 0, 1)) + StringExtensions.substring(firstParameterWords[i], 1);
                }

                splitparameter[0] = firstParameterAfterFirstWord;
            }

            if (StringExtensions.slice(splitparameter[0], 0, 2) == "To")
            {
                // A known side or corner is turned into an angle by the converter, while an
                // unknown name sets the angle to 0; either way the first argument is not used as a
                // color stop.
                var sideOrCorner = ScriptOperators._toEnumValueOrNull(splitparameter[0], typeof(GradientSideOrCorner));

                if (sideOrCorner != null)
                {
                    gradient.angle = GradientAngleJsonConverter._toAngleFromGradientSideOrCorner(EnumHelpers._enumValueToEnum<GradientSideOrCorner>(sideOrCorner.Value, typeof(GradientSideOrCorner)));
                }
                else gradient.angle = 0;

                colorStopsIndex = 1;
            }

            // When the search result lands three characters before the end, the text without those
            // last three characters is converted to a number that, if not NaN, becomes the angle;
            // the first argument is again skipped as a stop.
            if (StringExtensions.search(splitparameter[0], "%]ici") == splitparameter[0].Length - 3)
            {
                var angle = DoubleHelper.ToNumber(StringExtensions.slice(splitparameter[0], 0, splitparameter[0].Length - 3));
                if (!double.IsNaN(angle)) gradient.angle = angle;
                colorStopsIndex = 1;
            }

            var colorStops = new List<IGradientStop>();
            for (var i = colorStopsIndex; i < splitparameterLength; i++)
            {
                // Results are pushed without a null check, so an argument that does not parse
                // still adds an entry to the stop list.
                ArrayExtensions.Push(colorStops, new[] { _toColorStopOptionFromString(splitparameter[i], context) });
            }

            gradient.colorStops = colorStops;

            return gradient;
        }
    }
}
