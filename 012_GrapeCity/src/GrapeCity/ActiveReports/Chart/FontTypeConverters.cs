/*
 * A single shared converter turns chart fonts into the string "name; size; style" and back. Both
 * directions use the invariant culture, so a saved size such as 8.25 reads back the same under any
 * locale.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Font = GrapeCity.ActiveReports.Chart.Drawing.Font;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The converter the XML persistence writes and reads fonts with, as "name; size; style".
	/// </summary>
	internal static class FontTypeConverters
	{
		public static readonly TypeConverter Converter = new ChartFontConverter();

		private sealed class ChartFontConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				string text = value as string;
				if (text == null)
					return base.ConvertFrom(context, culture, value);
				// "Arial; 8.25; Bold" becomes Arial, 8.25f, Bold. Any other count of ';' parts
				// throws FormatException, and an unknown style name throws from Enum.Parse.
				string[] parts = text.Split(';');
				if (parts.Length != 3)
					throw new FormatException(text);
				return new Font(parts[0].Trim(), float.Parse(parts[1], CultureInfo.InvariantCulture),
					(FontStyle)Enum.Parse(typeof(FontStyle), parts[2].Trim()));
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				Font font = value as Font;
				if (font != null && destinationType == typeof(string))
					return string.Format(CultureInfo.InvariantCulture, "{0}; {1}; {2}", font.Name, font.Size, font.Style);
				// Other value or target types fall to the base converter, which only handles a few
				// basic targets.
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
