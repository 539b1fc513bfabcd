/*
 * Reads loosely typed option values as a nullable double or string, passing null through so an
 * unset value stays apart from zero or empty text.
 */
using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reads style and option values that may be unset: null stays null.
    /// </summary>
    internal static class NullableConversions
    {
        public static double? _toNumberOrNull(object value)
        {
            if (value == null)
            {
                return null;
            }
            // Numbers and other non-string IConvertible values convert directly with the invariant
            // culture.
            if (value is IConvertible && !(value is string))
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            double result;
            // Anything else is read from its text in invariant form, so "1.5" gives 1.5, while
            // "1,5" or "abc" give null.
            return double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : (double?)null;
        }

        public static string _toStringOrNull(object value)
        {
            return value == null ? null : value.ToString();
        }
    }
}
