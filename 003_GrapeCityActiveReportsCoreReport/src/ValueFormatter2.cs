/*
 * Extension methods that format doubles as text using the invariant culture, with fixed-decimal,
 * plain and radix forms.
 */
using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class ValueFormatter2
    {
        public static string toFixed(this double value, double? digits = null)
        {
            if (!digits.HasValue)
            {
                digits = ChartDataLoader.GetDoubleValue(0);
            }
            // Convert.ToInt32 rounds to even, so digits 2.5 becomes 2; Math.Round below throws for
            // counts outside 0 to 15.
            int count = Convert.ToInt32(digits.Value);
            string format = TextResources.DecodeText("", 61087) + count.ToString();
            // Rounding away from zero first fixes the midpoint, for example 2.5 with count 0
            // becomes 3 before formatting.
            double rounded = Math.Round(value, count, MidpointRounding.AwayFromZero);
            return rounded.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string toString(this double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string toString(this double? value)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException();
            }
            return toString(value.Value);
        }

        public static string toString(this double value, int radix = 10)
        {
            if (double.IsNaN(value))
            {
                return TextResources.DecodeText("", 61724);
            }
            if (radix != ChartDataLoader.GetIntValue(6))
            {
                // The cast drops the fraction, so 10.7 in radix 2 gives "1010"; Convert.ToString
                // accepts only radix 2, 8, 10 or 16.
                return Convert.ToString((long)value, radix);
            }
            // This resolves to the one-parameter overload, not to this method again, because C#
            // prefers the candidate with no omitted optional arguments.
            return toString(value);
        }
    }
}
