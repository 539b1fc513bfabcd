/*
 * Exercises GDI text layout with a 10-point Arial font. Word wrap into a width of 1 keeps every
 * word and breaks at the newline, and the height equals the line count times the service's line
 * height. No-wrap keeps a single line. Trimming to a box keeps only the lines that fit, and
 * shrink-to-fit lowers the font size until all lines fit.
 */
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;
using Font = GrapeCity.ActiveReports.Document.Drawing.Font;

namespace Tests.Part001
{
	public class GdiTextLayoutTests
	{
		private static readonly Font Arial = new Font("Arial", 10);

		[Fact]
		public void TextWrapsAtSpacesToTheWidthAndKeepsItsParagraphs()
		{
			var layout = GdiTextLayoutService.Instance.Layout("one two three four five six\nseven", Arial, 1f,
				new TextLayoutParams { MultiLine = true, WrapMode = WrapMode.WordWrap });
			Assert.True(layout.Strings.Length > 2);
			Assert.Equal("one two three four five six seven", string.Join(" ", layout.Strings));
			Assert.Equal("seven", layout.Strings[layout.Strings.Length - 1]);
			// Wrapped lines never exceed the given width of 1.
			Assert.InRange(layout.Size.Width, 0.3f, 1f);
			var lineHeight = ((ITextLineHeightService)GdiTextLayoutService.Instance).GetLineHeight(Arial);
			Assert.Equal(layout.Strings.Length * lineHeight, layout.Size.Height, 3);

			var oneLine = GdiTextLayoutService.Instance.Layout("one two three four five six", Arial, 1f,
				new TextLayoutParams { MultiLine = true, WrapMode = WrapMode.NoWrap });
			Assert.Single(oneLine.Strings);
		}

		[Fact]
		public void TrimmedTextKeepsTheLinesThatFitAndShrunkTextFits()
		{
			var descriptor = new TextLayoutParams { MultiLine = true, WrapMode = WrapMode.WordWrap };
			var lineHeight = ((ITextLineHeightService)GdiTextLayoutService.Instance).GetLineHeight(Arial);
			// The box is 2.5 lines high, so two whole lines fit: of the four lines only "a" and
			// "b" are kept, and the partial third line is dropped.
			var trimmed = ((GdiTextLayoutService)GdiTextLayoutService.Instance).TrimTextLines("a\nb\nc\nd", Arial, 2f, lineHeight * 2.5f, descriptor);
			Assert.Equal(new[] { "a", "b" }, trimmed.Strings);

			// The size comes out below the starting 10 points, with all four lines kept inside the
			// same 2.5-line height.
			var shrunk = ((GdiTextLayoutService)GdiTextLayoutService.Instance).LayoutShrinkToFit("a\nb\nc\nd", Arial, 2f, lineHeight * 2.5f, descriptor, out var size);
			Assert.True(size < 10);
			Assert.Equal(4, shrunk.Strings.Length);
			Assert.True(shrunk.Size.Height <= lineHeight * 2.5f);
		}
	}
}
