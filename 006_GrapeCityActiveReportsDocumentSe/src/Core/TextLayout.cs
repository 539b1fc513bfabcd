using System.Drawing;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using Font = GrapeCity.ActiveReports.Document.Drawing.Font;

namespace GrapeCity.ActiveReports.Core.Document
{
	/// <summary>
	/// Lays text out in lines for a width.
	/// </summary>
	public interface ITextLayoutService
	{
		/// <summary>
		/// Breaks the text into the lines it takes in the width (inches) with the font and settings.
		/// </summary>
		TextLayoutResult Layout(string text, Font font, float width, TextLayoutParams descriptor);
	}

	/// <summary>
	/// Gives the height of a line of text in a font.
	/// </summary>
	public interface ITextLineHeightService
	{
		/// <summary>
		/// Gets the height (inches) of a line of text in the font.
		/// </summary>
		float GetLineHeight(Font font);
	}

	/// <summary>
	/// Space kept free inside the bounds of text, in inches.
	/// </summary>
	public struct TextPadding
	{
		public TextPadding(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left { get; }
		public float Top { get; }
		public float Right { get; }
		public float Bottom { get; }

		/// <summary>
		/// Gives the padding in points, the unit that GDI text is laid out in.
		/// </summary>
		public TextPadding ToGdiPadding() => new TextPadding(Left * 72, Top * 72, Right * 72, Bottom * 72);
	}

	/// <summary>
	/// How justified text spreads its lines. Callers only pass the value through, so none is named here.
	/// </summary>
	public enum TextJustify
	{
	}

	/// <summary>
	/// Settings of a text layout.
	/// </summary>
	public sealed class TextLayoutParams
	{
		public TextAlignment HorizontalAlignment { get; set; }
		public VerticalTextAlignment VerticalAlignment { get; set; }
		public WrapMode WrapMode { get; set; }
		public bool MultiLine { get; set; }
		public bool EnableKinsoku { get; set; }
		public TextPadding Padding { get; set; }
		public TextJustify TextJustify { get; set; }
		public bool IsVertical { get; set; }
		public bool IsRtl { get; set; }
		public float CharacterSpacing { get; set; }
		public float LineSpacing { get; set; }
		public int TextAngle { get; set; }
		/// <summary>
		/// Gets or sets the height (inches) that lines are kept within; 0 for no limit.
		/// </summary>
		public float ClipHeight { get; set; }
		/// <summary>
		/// Gets or sets the position (inches) from which the lines are kept.
		/// </summary>
		public float ClipStart { get; set; }
	}

	/// <summary>
	/// Lines of laid out text and the size (inches) they take.
	/// </summary>
	public sealed class TextLayoutResult
	{
		public TextLayoutResult(string[] strings, SizeF size, string[] logicalLines)
		{
			Strings = strings;
			Size = size;
			LogicalLines = logicalLines;
		}

		public string[] Strings { get; }
		public SizeF Size { get; }
		/// <summary>
		/// Gets the lines as the text breaks them (for distributed alignment), else null.
		/// </summary>
		public string[] LogicalLines { get; }
	}
}
