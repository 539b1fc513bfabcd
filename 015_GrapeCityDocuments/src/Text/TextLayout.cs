using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GdiFontStyle = System.Drawing.FontStyle;

namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Lays out runs of text in lines within MaxWidth and MaxHeight, in units of which
	/// Resolution make an inch, measuring with the system's fonts. PerformLayout places each
	/// word as a fragment, which a GcGraphics then draws.
	/// </summary>
	public class TextLayout
	{
		private readonly List<(string Text, TextFormat Format)> runs = new List<(string, TextFormat)>();

		public TextLayout(float resolution)
		{
			Resolution = resolution;
		}

		public float Resolution { get; }

		public FontCollection FontCollection { get; set; }

		public ParagraphAlignment ParagraphAlignment { get; set; }

		public TextAlignment TextAlignment { get; set; }

		public WrapMode WrapMode { get; set; }

		public float? MaxWidth { get; set; }

		public float? MaxHeight { get; set; }

		/// <summary>
		/// How much of its own height the last line kept may stick out below MaxHeight; lines
		/// further down are dropped.
		/// </summary>
		public float MaxLastLineOverflowFactor { get; set; }

		/// <summary>Character put where text is cut; 0 for none. Text is not cut here.</summary>
		public int EllipsisCharCode { get; set; }

		public FontFallbackScope FontFallbackScope { get; set; }

		/// <summary>The placed words, after PerformLayout.</summary>
		internal List<Fragment> Fragments { get; } = new List<Fragment>();

		public void Append(string text, TextFormat format)
		{
			runs.Add((text ?? string.Empty, format));
		}

		/// <summary>
		/// Places the text: words go on a line while they fit MaxWidth (with WordWrap), lines
		/// are aligned by TextAlignment and, as a block, by ParagraphAlignment.
		/// </summary>
		public void PerformLayout(bool recalculateAll)
		{
			Fragments.Clear();
			var lines = new List<List<Fragment>> { new List<Fragment>() };
			float lineWidth = 0;
			foreach (var (text, format) in runs)
			{
				var family = Family(format);
				var style = (format.FontBold ? GdiFontStyle.Bold : 0) | (format.FontItalic ? GdiFontStyle.Italic : 0);
				float size = format.FontSizeInGraphicUnits ? format.FontSize : format.FontSize * Resolution / 72f;
				// Words keep the space after them, so that measuring them measures the gap too.
				foreach (var piece in Pieces(text))
				{
					if (piece == "\n")
					{
						lines.Add(new List<Fragment>());
						lineWidth = 0;
						continue;
					}
					float width = Measure(piece, family, style, size);
					if (WrapMode == WrapMode.WordWrap && MaxWidth.HasValue && lineWidth > 0 && lineWidth + Measure(piece.TrimEnd(), family, style, size) > MaxWidth.Value)
					{
						lines.Add(new List<Fragment>());
						lineWidth = 0;
					}
					lines[lines.Count - 1].Add(new Fragment { Text = piece, Format = format, Family = family, Style = style, Size = size, X = lineWidth, Width = width });
					lineWidth += width;
				}
			}
			float y = 0;
			var kept = new List<(List<Fragment> Line, float Top, float Height)>();
			foreach (var line in lines)
			{
				float height = line.Count == 0 ? 0 : line.Max(f => f.Size * f.Family.GetLineSpacing(f.Style) / f.Family.GetEmHeight(f.Style));
				if (MaxHeight.HasValue && y + height > MaxHeight.Value + MaxLastLineOverflowFactor * height + 0.01f)
					break;
				kept.Add((line, y, height));
				y += height;
			}
			float top = ParagraphAlignment == ParagraphAlignment.Center && MaxHeight.HasValue ? (MaxHeight.Value - y) / 2 : 0;
			foreach (var (line, lineTop, height) in kept)
			{
				if (line.Count == 0)
					continue;
				var last = line[line.Count - 1];
				float used = last.X + Measure(last.Text.TrimEnd(), last.Family, last.Style, last.Size);
				float room = (MaxWidth ?? used) - used;
				float shift = TextAlignment == TextAlignment.Center ? room / 2 : TextAlignment == TextAlignment.Trailing ? room : 0;
				float ascent = line.Max(f => f.Size * f.Family.GetCellAscent(f.Style) / f.Family.GetEmHeight(f.Style));
				foreach (var fragment in line)
				{
					fragment.X += shift;
					// All words of a line share its baseline.
					fragment.Y = top + lineTop + ascent - fragment.Size * fragment.Family.GetCellAscent(fragment.Style) / fragment.Family.GetEmHeight(fragment.Style);
					Fragments.Add(fragment);
				}
			}
		}

		/// <summary>Words with their trailing spaces, and each line break on its own.</summary>
		private static IEnumerable<string> Pieces(string text)
		{
			int start = 0;
			for (int k = 0; k < text.Length; k++)
			{
				if (text[k] == '\n')
				{
					if (k > start)
						yield return text.Substring(start, k - start).TrimEnd('\r');
					yield return "\n";
					start = k + 1;
				}
				else if (text[k] == ' ' && (k + 1 == text.Length || text[k + 1] != ' '))
				{
					yield return text.Substring(start, k + 1 - start);
					start = k + 1;
				}
			}
			if (start < text.Length)
				yield return text.Substring(start);
		}

		private FontFamily Family(TextFormat format)
		{
			string name = format.FontName ?? format.Font?.FontFamilyName ?? FontCollection?.FirstOrDefault()?.FontFamilyName;
			try
			{
				return name == null ? FontFamily.GenericSansSerif : new FontFamily(name);
			}
			catch (ArgumentException)
			{
				return FontFamily.GenericSansSerif;
			}
		}

		private static readonly Graphics measuring = Graphics.FromImage(new Bitmap(1, 1));

		private static float Measure(string text, FontFamily family, GdiFontStyle style, float size)
		{
			if (text.Length == 0)
				return 0;
			var format = new StringFormat(StringFormat.GenericTypographic);
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			using (var font = new System.Drawing.Font(family, size, style, GraphicsUnit.Pixel))
				lock (measuring)
					return measuring.MeasureString(text, font, PointF.Empty, format).Width;
		}

		/// <summary>A word placed at X, Y (the top of its em box) in layout units.</summary>
		internal sealed class Fragment
		{
			internal string Text;
			internal TextFormat Format;
			internal FontFamily Family;
			internal GdiFontStyle Style;
			internal float Size, X, Y, Width;
		}
	}
}
