using System;
using System.Globalization;
using FontStyle = GrapeCity.ActiveReports.Drawing.FontStyle;

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	public sealed partial class Settings
	{
		/// <summary>
		/// Reads a font written as "Name, 12pt, style=Italic" (each part but the name may be left out); what
		/// the text does not give, or an empty text, takes the defaults.
		/// </summary>
		private static void ParseFont(string font, out string name, string defaultName, out float size, float defaultSize, out FontStyle style, FontStyle defaultStyle)
		{
			name = defaultName;
			size = defaultSize;
			style = defaultStyle;
			if (string.IsNullOrWhiteSpace(font))
				return;
			var parts = font.Split(',');
			if (!string.IsNullOrWhiteSpace(parts[0]))
				name = parts[0].Trim();
			for (var i = 1; i < parts.Length; i++)
			{
				var part = parts[i].Trim();
				if (part.StartsWith("style=", StringComparison.OrdinalIgnoreCase))
					style = (FontStyle)Enum.Parse(typeof(FontStyle), part.Substring(6), true);
				else if (float.TryParse(part.EndsWith("pt", StringComparison.OrdinalIgnoreCase) ? part.Substring(0, part.Length - 2) : part, NumberStyles.Float, CultureInfo.InvariantCulture, out var points))
					size = points;
			}
		}
	}
}
