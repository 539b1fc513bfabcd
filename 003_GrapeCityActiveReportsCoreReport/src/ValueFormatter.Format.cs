using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class ValueFormatter
    {
        // Formats a label value with a format string: a number (number true) with the numeric format, a date
        // (ScriptDate) with the date format. A format the value does not take leaves the value's plain text.
        public static string _format(object value, string format, bool number)
        {
            try
            {
                if (number)
                {
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(format, CultureInfo.CurrentCulture);
                }
                return ((ScriptDate)value).ToString(format);
            }
            catch (FormatException)
            {
                return value.ToString();
            }
        }

        // Reads a date written in the given format (any date format when none is given); null when the text is
        // not such a date.
        public static ScriptDate _parseDate(string text, string format)
        {
            DateTime date;
            bool parsed = string.IsNullOrEmpty(format)
                ? DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                : DateTime.TryParseExact(text, format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
            return parsed ? new ScriptDate(date) : null;
        }
    }
}
