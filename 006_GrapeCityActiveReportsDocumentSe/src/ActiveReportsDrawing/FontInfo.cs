using System;

namespace GrapeCity.ActiveReports.Drawing
{
	/// <summary>
	/// Slant of a font.
	/// </summary>
	public enum FontStyle
	{
		Normal = 0,
		Regular = Normal,
		Italic = 1
	}

	/// <summary>
	/// Weight of a font, on the scale of 100 (thin) to 900 (black).
	/// </summary>
	public enum FontWeight
	{
		Normal = 400,
		SemiBold = 600,
		Bold = 700
	}

	/// <summary>
	/// Lines drawn with text.
	/// </summary>
	[Flags]
	public enum FontDecoration
	{
		None = 0,
		Underline = 1,
		Strikethrough = 2,
		StrikeThrough = Strikethrough
	}

	/// <summary>
	/// Description of a font: family, size in points, style, weight and decoration.
	/// </summary>
	public sealed class FontInfo
	{
		/// <summary>
		/// Creates the description of a font.
		/// </summary>
		public FontInfo(string family, float size, FontStyle style, FontWeight weight, FontDecoration decoration)
		{
			Family = family;
			Size = size;
			Style = style;
			Weight = weight;
			Decoration = decoration;
		}

		public string Family { get; }
		public float Size { get; }
		public FontStyle Style { get; }
		public FontWeight Weight { get; }
		public FontDecoration Decoration { get; }
	}
}
