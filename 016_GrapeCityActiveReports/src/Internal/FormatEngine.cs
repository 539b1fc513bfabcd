using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GrapeCity.SpreadBuilder;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Formats a value with a text box's style: a named style through the library's named-style table
	/// (FormatConverter.FormatNamed), any other as a .NET format of the value. An Excel space pair "_x" in the
	/// style gives one space, whose position in the text and the character whose width it takes go to spaceDic.
	/// </summary>
	internal static class FormatEngine
	{
		/// <summary>A private-use character that stands for a space pair while the value is formatted.</summary>
		private const char SpaceMark = '\uE000';

		public static bool FormatNamed(object expression, string style, CultureInfo culture, ref string returnValue, ref object convertedExpression, ref string convertedStyle)
		{
			if (!FormatConverter.FormatNamed(expression, style, culture, ref convertedExpression, ref convertedStyle))
				return false;
			culture = culture ?? CultureInfo.CurrentCulture;
			returnValue = convertedStyle != null && convertedExpression is IFormattable formattable
				? formattable.ToString(convertedStyle, culture)
				: Convert.ToString(convertedExpression, culture);
			return true;
		}

		public static string Format(object expression, string style, CultureInfo culture, out IDictionary<int, string> spaceDic)
		{
			spaceDic = new Dictionary<int, string>();
			culture = culture ?? CultureInfo.CurrentCulture;
			if (expression == null || expression is DBNull)
				return string.Empty;
			if (string.IsNullOrEmpty(style))
				return Convert.ToString(expression, culture);
			string text = null;
			object convertedExpression = null;
			string convertedStyle = null;
			if (FormatNamed(expression, style, culture, ref text, ref convertedExpression, ref convertedStyle))
				return text;
			if (!(expression is IFormattable formattable))
				return Convert.ToString(expression, culture);

			var widths = new List<string>();
			text = formattable.ToString(MarkSpaces(style, widths), culture);
			var result = new StringBuilder(text.Length);
			var next = 0;
			foreach (var c in text)
			{
				if (c == SpaceMark && next < widths.Count)
				{
					spaceDic[result.Length] = widths[next++];
					result.Append(' ');
				}
				else
					result.Append(c);
			}
			return result.ToString();
		}

		/// <summary>
		/// The style with each "_x" pair outside quotes and escapes turned into a quoted mark; the x of each pair
		/// is added to widths in order.
		/// </summary>
		private static string MarkSpaces(string style, List<string> widths)
		{
			if (style.IndexOf('_') < 0)
				return style;
			var sb = new StringBuilder(style.Length);
			char quote = '\0';
			for (var i = 0; i < style.Length; i++)
			{
				var c = style[i];
				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
					sb.Append(c);
				}
				else if (c == '"' || c == '\'')
				{
					quote = c;
					sb.Append(c);
				}
				else if (c == '\\' && i + 1 < style.Length)
					sb.Append(c).Append(style[++i]);
				else if (c == '_' && i + 1 < style.Length)
				{
					widths.Add(style[++i].ToString());
					sb.Append('\'').Append(SpaceMark).Append('\'');
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
