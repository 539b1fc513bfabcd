using System.Drawing;

namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// How a run of text looks. FontSize is in points unless FontSizeInGraphicUnits is set;
	/// the font is FontName's family, else Font's, else the layout's first font.
	/// </summary>
	public class TextFormat
	{
		public float FontSize { get; set; } = 12f;

		public bool FontSizeInGraphicUnits { get; set; }

		public Color ForeColor { get; set; } = Color.Black;

		public bool FontBold { get; set; }

		public bool FontItalic { get; set; }

		public bool Strikethrough { get; set; }

		public bool Underline { get; set; }

		public Font Font { get; set; }

		public string FontName { get; set; }
	}
}
