/*
 * Provides numeric helpers for chart legends: linear interpolation between nullable values, where
 * a missing value counts as zero, extraction of numbers from text, and rewriting of the numbers in
 * an expression. ReplaceWithFormat parses the numbers in source first. It then visits each pattern
 * match in expression, interpolates the next parsed value toward the matched number by mode, and
 * formats the result.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartHelpers
    {
        /// <summary>
        /// Computes a + (b − a)·u. For example, a=2, b=null and u=0.5 gives 1.
        /// </summary>
        public static double InterpolateLinear(double? a, double? b, double u)
        {
            a = a.HasValue ? a : 0;
            b = b.HasValue ? b : 0;
            return (a + (b - a) * u).Value;
        }

        public static string ReplaceWithFormat(string source, string expression, double mode)
        {
            var values = ParseNumbers(source);
            var index = 0;
            var pattern = new PatternMatcher(TextResources.DecodeText("", 59897), TextResources.DecodeText("", 60891));
            return StringExtensions.replace(expression, pattern, (match, decimals) =>
            {
                // Parsed values are used up in match order. Once they run out, the value falls
                // back to 0.
                var value = index < values.Count ? values[index++] : default(double?);
                value = value.HasValue ? value : 0;
                double digits;
                if (mode == 1)
                {
                    // Mode 1 takes its digit count from the captured decimals alone. Other modes
                    // use at least the source value's own decimal places, so a source value of
                    // 1.25 keeps 2 digits.
                    digits = decimals != null ? decimals.Length - 1 : 0;
                }
                else
                {
                    double padding = GetPaddingDecimals(value.Value);
                    double fixedDigits = decimals != null ? decimals.Length - 1 : 0;
                    digits = padding > fixedDigits ? padding : fixedDigits;
                }
                // Mode is the interpolation weight: 0 keeps the source value and 1 yields the
                // matched number.
                return ValueFormatter2.toFixed(Lerp(value, ToNullableNumber(match), mode), digits);
            });
        }

        public static List<double?> ParseNumbers(string text)
        {
            var pattern = new PatternMatcher(TextResources.DecodeText("", 63643), TextResources.DecodeText("", 62237));
            var result = new List<double?>();
            PatternMatch match;
            while ((match = pattern.exec(text)) != null)
            {
                ArrayExtensions.Push(result, new[] { ToNullableNumber(match[1]) });
            }
            return result;
        }

        private static double GetPaddingDecimals(double value)
        {
            var text = ValueFormatter2.toString(value);
            var decimalsIndex = StringExtensions.indexOf(text, ".");
            // Counts the characters after the first "." in the text, so "3.125" gives 3 and an
            // integer gives 0.
            return decimalsIndex != -1 ? text.Length - decimalsIndex - 1 : 0;
        }

        public static double Lerp(double? a1, double? a2, double increment)
        {
            a1 = a1.HasValue ? a1 : 0;
            a2 = a2.HasValue ? a2 : 0;
            return a1.Value + ((a2.Value - a1.Value) * increment);
        }

        private static double? ToNullableNumber(string text)
        {
            if (text != null)
            {
                double number = DoubleHelper.ToNumber(text);
                // A NaN result becomes null, so callers can default it to 0.
                if (!double.IsNaN(number))
                {
                    return number;
                }
            }
            return null;
        }
    }
}
