/*
 * parseFloat takes the longest leading decimal or Infinity, and parseInt reads digits in a radix
 * until the first one that doesn't fit. Both return NaN for unreadable text instead of throwing.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Reads numbers from text the way script does: the longest leading number, NaN when there is none.
    internal static class NumberParser
    {
        /// <summary>
        /// Anchored at the start, so trailing text is ignored: "12.5px" matches "12.5", "1e3x"
        /// matches "1e3", and "e5" fails.
        /// </summary>
        private static readonly Regex FloatPrefix = new Regex(@"^[+-]?(Infinity|(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?)", RegexOptions.CultureInvariant);

        public static bool isFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);

        public static double parseFloat(string text)
        {
            // Null is read as empty text, and leading whitespace is skipped.
            Match match = FloatPrefix.Match((text ?? "").TrimStart());
            if (!match.Success)
            {
                return double.NaN;
            }
            string number = match.Value;
            if (number.EndsWith("Infinity"))
            {
                // A sign is the only thing that can come before Infinity, so a leading minus gives
                // negative infinity.
                return number.StartsWith("-") ? double.NegativeInfinity : double.PositiveInfinity;
            }
            return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static double parseInt(string text, int radix)
        {
            string digits = (text ?? "").Trim();
            int sign = 1;
            if (digits.StartsWith("-") || digits.StartsWith("+"))
            {
                sign = digits[0] == '-' ? -1 : 1;
                digits = digits.Substring(1);
            }
            // With radix 0 or 16, a 0x prefix is dropped and forces base 16, so "0x1F" gives 31.
            if ((radix == 16 || radix == 0) && digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
                radix = 16;
            }
            if (radix == 0)
            {
                radix = 10;
            }
            double result = 0;
            int count = 0;
            foreach (char c in digits)
            {
                // Other characters get the radix itself as their value, so the check below stops
                // the loop; in base 10 "42px" gives 42.
                int digit = char.IsDigit(c) ? c - '0' : char.IsLetter(c) ? char.ToLowerInvariant(c) - 'a' + 10 : radix;
                if (digit >= radix)
                {
                    break;
                }
                result = result * radix + digit;
                count++;
            }
            // No digit read, as with "" or "-", gives NaN; the sign is applied last.
            return count == 0 ? double.NaN : sign * result;
        }
    }
}
