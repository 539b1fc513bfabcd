/*
 * Supplies a fixed drop-down list of calendar names for a property and shows a null value as the
 * text "Gregorian" when converting to string; every other conversion goes to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class CalendarTypeConverter : TypeConverter
	{
		private static string[] _calendarValues = new string[]
		{
			"Gregorian",
			"Gregorian Arabic",
			"Gregorian Middle East French",
			"Gregorian Transliterated English",
			"Gregorian Transliterated French",
			"Gregorian US English",
			"Hebrew",
			"Hijri",
			"Japanese",
			"Korea",
			"Taiwan",
			"Thai Buddhist",
		};
		private const string Default = "Gregorian";

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only null with a string target is special-cased, so an unset calendar is displayed
			// under the default name.
			if (value == null && destinationType == typeof(string))
				return Default;
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_calendarValues);
		}
	}
}
