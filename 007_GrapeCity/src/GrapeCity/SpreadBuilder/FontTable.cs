/*
 * Keeps a workbook's fonts in a list whose position is the font id, and Init must run first to put
 * the default font at index 0. Each setter copies the font at the given index and applies one
 * change. It then returns the index of an equal font already in the list, or appends the copy and
 * returns its new index. Callers must keep the returned index, because the font at the old index
 * stays as it was.
 */
using System.Collections.Generic;
using GrapeCity.SpreadBuilder.Style;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The fonts of a workbook. A change to a font gives the index of the font with that change,
	/// found or added; fonts in the table are never changed.
	/// </summary>
	internal class FontTable
	{
		/// <summary>
		/// Equality covers all seven fields through Key, so two fonts that match field by field
		/// count as one entry.
		/// </summary>
		internal class Font
		{
			public string Name = Workbook.DefaultFontName;
			public double Height = Workbook.DefaultFontSizeInPoints;
			public bool Bold, Italic, StrikeOut;
			public FontUnderlineStyles Underline;
			/// <summary>
			/// Index in the workbook's colors.
			/// </summary>
			public ushort ColorIndex;

			/// <summary>
			/// Height is a double compared exactly, so 10 and 10.0001 points give two separate
			/// fonts.
			/// </summary>
			object Key => (Name, Height, Bold, Italic, StrikeOut, Underline, ColorIndex);

			/// <summary>
			/// A shallow copy is enough here, because each field is a value type or a string.
			/// </summary>
			public Font Clone() => (Font)MemberwiseClone();

			public override bool Equals(object obj) => obj is Font other && Key.Equals(other.Key);

			public override int GetHashCode() => Key.GetHashCode();
		}

		readonly List<Font> _fonts = new List<Font>();

		public IList<Font> Fonts => _fonts;

		public void Init()
		{
			_fonts.Add(new Font());
		}

		public Font this[int index] => _fonts[index];

		/// <summary>
		/// Example on a fresh table: SetFontBoldweight(0, true) appends a bold copy at index 1 and
		/// returns 1. Calling it again returns 1. SetFontBoldweight(1, false) matches the default
		/// font and returns 0.
		/// </summary>
		ushort Change(ushort index, System.Action<Font> change)
		{
			var font = _fonts[index].Clone();
			change(font);
			// IndexOf goes through the overridden Equals and returns the first match.
			var found = _fonts.IndexOf(font);
			if (found >= 0)
				return (ushort)found;
			_fonts.Add(font);
			return (ushort)(_fonts.Count - 1);
		}

		public ushort SetFontColor(ushort index, ushort colorIndex) => Change(index, f => f.ColorIndex = colorIndex);
		public ushort SetFontName(ushort index, string name) => Change(index, f => f.Name = name);
		public ushort SetFontBoldweight(ushort index, bool bold) => Change(index, f => f.Bold = bold);
		public ushort SetFontItalic(ushort index, bool italic) => Change(index, f => f.Italic = italic);
		public ushort SetFontHeight(ushort index, double points) => Change(index, f => f.Height = points);
		public ushort SetFontUnderlineStyle(ushort index, FontUnderlineStyles style) => Change(index, f => f.Underline = style);
		public ushort SetFontStrikeout(ushort index, bool strikeOut) => Change(index, f => f.StrikeOut = strikeOut);

		public ushort GetFontColorIndex(ushort index) => _fonts[index].ColorIndex;
		public string GetFontName(ushort index) => _fonts[index].Name;
		public bool GetFontBoldweight(ushort index) => _fonts[index].Bold;
		public bool GetFontItalic(ushort index) => _fonts[index].Italic;
		public double GetFontHeight(ushort index) => _fonts[index].Height;
		public FontUnderlineStyles GetUnderlineStyle(ushort index) => _fonts[index].Underline;
		public bool GetFontStrikeOut(ushort index) => _fonts[index].StrikeOut;
	}
}
