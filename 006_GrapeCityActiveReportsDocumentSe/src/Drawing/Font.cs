using System;

namespace GrapeCity.ActiveReports.Document.Drawing
{
	/// <summary>
	/// Style flags of a document font (the values of System.Drawing.FontStyle).
	/// </summary>
	[Flags]
	public enum FontStyle
	{
		Regular = 0,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strikeout = 8
	}

	/// <summary>
	/// Unit of a font size (the values of System.Drawing.GraphicsUnit).
	/// </summary>
	public enum GraphicsUnit
	{
		World = 0,
		Display = 1,
		Point = 3,
		Document = 5
	}

	/// <summary>
	/// A font of a document page: family name, size in points and style.
	/// </summary>
	public sealed class Font : IEquatable<Font>
	{
		/// <summary>
		/// Creates a regular font.
		/// </summary>
		public Font(string name, float size) : this(name, size, FontStyle.Regular)
		{
		}

		/// <summary>
		/// Creates a font.
		/// </summary>
		public Font(string name, float size, FontStyle style) : this(name, size, style, GraphicsUnit.Point, 1, false)
		{
		}

		/// <summary>
		/// Creates a font whose size is in the unit, with a GDI character set and whether it is a vertical GDI font.
		/// </summary>
		public Font(string name, float size, FontStyle style, GraphicsUnit unit, byte gdiCharSet, bool gdiVerticalFont)
		{
			Name = name;
			Size = size;
			Style = style;
			Unit = unit;
			GdiCharSet = gdiCharSet;
			GdiVerticalFont = gdiVerticalFont;
		}

		/// <summary>
		/// Gets the family name.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the size, in <see cref="Unit"/>.
		/// </summary>
		public float Size { get; }

		/// <summary>
		/// Gets the unit of the size.
		/// </summary>
		public GraphicsUnit Unit { get; }

		public byte GdiCharSet { get; }
		public bool GdiVerticalFont { get; }

		/// <summary>
		/// Gets the size in points (a document unit is 1/300 inch; the other units are taken as points).
		/// </summary>
		public float SizeInPoints => Unit == GraphicsUnit.Document ? Size * 72f / 300f : Size;

		/// <summary>
		/// Gets the style flags.
		/// </summary>
		public FontStyle Style { get; }

		public bool Bold => (Style & FontStyle.Bold) != 0;
		public bool Italic => (Style & FontStyle.Italic) != 0;
		public bool Underline => (Style & FontStyle.Underline) != 0;
		public bool Strikeout => (Style & FontStyle.Strikeout) != 0;

		/// <inheritdoc/>
		public bool Equals(Font other) => other != null && other.Name == Name && other.Size == Size && other.Style == Style && other.Unit == Unit;

		/// <inheritdoc/>
		public override bool Equals(object obj) => Equals(obj as Font);

		/// <inheritdoc/>
		public override int GetHashCode() => (Name ?? string.Empty).GetHashCode() ^ Size.GetHashCode() ^ (int)Style;
	}
}
