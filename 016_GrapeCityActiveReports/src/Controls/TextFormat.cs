using GrapeCity.ActiveReports.Controls;
using GrapeCity.ActiveReports.Internal;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace GrapeCity.ActiveReports.Controls
{
	/// <summary>
	/// Text formatting helpers
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class TextFormat
	{
		/// <summary>
		/// Formats the value with a named style
		/// </summary>
		public static bool FormatNamed(object expression, string style, CultureInfo culture, ref string returnValue, ref object convertedExpression, ref string convertedStyle)
		{
			// This is a thin public entry point; the result and all ref outputs come from
			// FormatEngine.
			return FormatEngine.FormatNamed(expression, style, culture, ref returnValue, ref convertedExpression, ref convertedStyle);
		}

		/// <summary>
		/// Format with string
		/// </summary>
		public static string Format(object expression, string style, CultureInfo culture, out IDictionary<int, string> spaceDic)
		{
			// spaceDic is filled in by FormatEngine, not here.
			return FormatEngine.Format(expression, style, culture, out spaceDic);
		}
	}
}
