using GrapeCity.ActiveReports.Core.Rendering.JpCalendar;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Rendering;
using System;
using System.Globalization;
using GrapeCity.ActiveReports.Core;

namespace GrapeCity.ActiveReports.JpCalendar
{
    public static class CultureInfoExtension
    {
        /// <summary>
        /// Runs once, the first time any member of this class is used; InitJpCalendar exists only
        /// to trigger this.
        /// </summary>
        static CultureInfoExtension()
        {
            EraConfigurationLoader reader = new EraConfigurationLoader();
            if (!reader.TryReadingCommonEraSettings(out EraConfigurationException error) || !reader.IsValid)
            {
                // After a read error, the calendar is first set to one that holds the error.
                if (error != null)
                    DateTimeFormat.CustomJpCalendar = new JapaneseCalendarEx(error);
            }
            // Without a read error, a valid configuration gives a
            // configured calendar, otherwise the result is null.
            if (error == null)
                DateTimeFormat.CustomJpCalendar = reader.IsValid ? JpCalendarConfigurator.ConfigureJpCalendar(reader) : null;
        }

        /// <summary>
        /// Initializes GrapeCity.ActiveReports.JpCalendar library.
        /// </summary>
        public static void InitJpCalendar()
        {
        }

        /// <summary>
        /// Extention to get formatted japanese date using culture.
        /// </summary>
        /// <param name="culture">
        ///  Culture info object.<see cref="CultureInfo"/>
        /// </param>
        /// <param name="date">Date to be formatted</param>
        /// <param name="format">The format</param>
        /// <returns>The formatted date.</returns>
        public static string FormatJpDate(this CultureInfo culture, DateTime date, string format)
        {
            return DateTimeFormat.Format(format, date, culture);
        }
    }
}
