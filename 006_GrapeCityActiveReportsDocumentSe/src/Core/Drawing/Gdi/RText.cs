using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Document;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Text
{
	/// <summary>
	/// Text laid out in lines with a GDI+ font: paragraphs at line feeds, and, when it wraps, lines broken at
	/// spaces (a word wider than the line at characters) to fit a width. Widths are measured in points; sizes
	/// are given in inches.
	/// </summary>
	public sealed class RText
	{
		private readonly string _text;
		private Font _font;
		private List<string> _lines = new List<string>();
		private string[] _paragraphs = new string[0];

		public RText(string text, Font font, Color color)
		{
			_text = text ?? string.Empty;
			_font = font;
			Color = color;
		}

		public Color Color { get; }
		public TextAlignment Alignment { get; set; }
		public VerticalTextAlignment VertAlignment { get; set; }
		public bool Kinsoku { get; set; }
		public TextPadding Padding { get; set; }
		public bool MultiLine { get; set; }
		public TextJustify TextJustify { get; set; }
		public bool VerticalText { get; set; }
		public float CharacterSpacing { get; set; }
		public float LineSpacing { get; set; }
		public bool RightToLeft { get; set; }
		public WrapMode WrapMode { get; set; }
		public int TextAngle { get; set; }

		/// <summary>
		/// Breaks the text into lines for the width (inches), less the padding.
		/// </summary>
		public void FormatText(GraphicsCache g, float width)
		{
			var paragraphs = _text.Replace("\r\n", "\n").Split('\n');
			_paragraphs = MultiLine ? paragraphs : new[] { string.Join(" ", paragraphs) };
			var available = width * 72 - Padding.Left - Padding.Right;
			_lines = new List<string>();
			foreach (var paragraph in _paragraphs)
			{
				if (WrapMode == WrapMode.NoWrap)
					_lines.Add(paragraph);
				else
					Wrap(g, paragraph, available);
			}
		}

		/// <summary>
		/// Lays the text out for the width and keeps the lines that lie wholly from clipStart down to
		/// clipStart + clipHeight (inches).
		/// </summary>
		public void FormatTextAndTrim(GraphicsCache g, float width, float clipStart, float clipHeight)
		{
			FormatText(g, width);
			var lineHeight = LineHeight / 72;
			var first = (int)Math.Ceiling(Math.Round(clipStart / lineHeight, 4));
			var count = (int)Math.Floor(Math.Round((clipStart + clipHeight - Padding.Top / 72 - Padding.Bottom / 72) / lineHeight, 4)) - first;
			_lines = _lines.Skip(first).Take(Math.Max(0, count)).ToList();
		}

		/// <summary>
		/// Lays the text out for the width with the font made smaller, half a point at a time, until its lines fit
		/// the height (inches) or the size is one point; gives the font used.
		/// </summary>
		public Font FormatTextShrinkToFit(GraphicsCache g, Font font, float width, float height)
		{
			_font = font;
			FormatText(g, width);
			while (GetParagraphSize(g, width).Height > height && _font.SizeInPoints > 1)
			{
				_font = new Font(_font.FontFamily, Math.Max(1, _font.SizeInPoints - 0.5f), _font.Style, GraphicsUnit.Point);
				FormatText(g, width);
			}
			return _font;
		}

		/// <summary>
		/// Gets the lines laid out.
		/// </summary>
		public string[] GetLines() => _lines.ToArray();

		/// <summary>
		/// Gets the paragraphs of the text (from the given one on), as its line feeds break it.
		/// </summary>
		public string[] GetLogicalLines(int start) => _paragraphs.Skip(start).ToArray();

		/// <summary>
		/// Gets the size (inches) of the lines laid out, with the padding: the widest line, and a line height for
		/// each line.
		/// </summary>
		public SizeF GetParagraphSize(GraphicsCache g, float width)
		{
			var widest = _lines.Count == 0 ? 0 : _lines.Max(l => Measure(g, l));
			return new SizeF((widest + Padding.Left + Padding.Right) / 72, (_lines.Count * LineHeight + Padding.Top + Padding.Bottom) / 72);
		}

		private float LineHeight => _font.FontFamily.GetLineSpacing(_font.Style) * _font.SizeInPoints / _font.FontFamily.GetEmHeight(_font.Style) + LineSpacing;

		private float Measure(GraphicsCache g, string text) => g.MeasureWidth(text, _font) + CharacterSpacing * text.Length;

		private void Wrap(GraphicsCache g, string paragraph, float available)
		{
			var line = string.Empty;
			foreach (var word in paragraph.Split(' '))
			{
				var candidate = line.Length == 0 ? word : line + " " + word;
				if (Measure(g, candidate) <= available || candidate.Length == 0)
				{
					line = candidate;
					continue;
				}
				if (line.Length > 0)
					_lines.Add(line);
				line = word;
				while (line.Length > 1 && Measure(g, line) > available)
				{
					var fit = 1;
					while (fit < line.Length && Measure(g, line.Substring(0, fit + 1)) <= available)
						fit++;
					_lines.Add(line.Substring(0, fit));
					line = line.Substring(fit);
				}
			}
			_lines.Add(line);
		}
	}
}
