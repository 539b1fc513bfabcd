// Stand-in: part of the plain replacement for the rendering core's Japanese era calendar engine, which the library
// does not hold (see EraConfigurationLoader).
using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.Rendering.JpCalendar
{
	public static class DateTimeFormat
	{
		/// <summary>
		/// The Japanese era calendar that Japanese cultures format dates with; null formats them as the culture does.
		/// </summary>
		public static JapaneseCalendarEx CustomJpCalendar { get; set; }

		/// <summary>
		/// The date in the format and culture; in a Japanese culture, with its eras ("gg", "y") when a calendar is set.
		/// </summary>
		public static string Format(string format, DateTime date, CultureInfo culture)
		{
			culture = culture ?? CultureInfo.CurrentCulture;
			var calendar = CustomJpCalendar;
			if (calendar == null || culture.TwoLetterISOLanguageName != "ja")
				return date.ToString(format, culture);
			if (calendar.Error != null)
				throw calendar.Error;
			var japanese = (CultureInfo)culture.Clone();
			japanese.DateTimeFormat.Calendar = calendar;
			return date.ToString(format, japanese);
		}
	}
}
