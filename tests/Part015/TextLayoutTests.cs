using System.Drawing;
using System.Linq;
using GrapeCity.Documents.Imaging;
using GrapeCity.Documents.Text;
using Xunit;
using TextAlignment = GrapeCity.Documents.Text.TextAlignment;

namespace Tests.Part015
{
	public class TextLayoutTests
	{
		/// <summary>Rows of a 200x100 page that hold ink after the text is drawn, and the ink's leftmost and rightmost columns.</summary>
		private static (int[] Rows, int Left, int Right) Ink(WrapMode wrapMode)
		{
			var bitmap = new GcBitmap(200, 100, true);
			var layout = new TextLayout(96) { MaxWidth = 200, MaxHeight = 100, WrapMode = wrapMode, TextAlignment = TextAlignment.Center, ParagraphAlignment = ParagraphAlignment.Center };
			layout.Append("MMMMMM MMMMMM", new TextFormat { FontSize = 18, FontName = "DejaVu Sans" });
			layout.PerformLayout(true);
			using (var g = bitmap.CreateGraphics(Color.White))
				g.DrawTextLayout(layout, PointF.Empty);
			var inked = Enumerable.Range(0, 100).SelectMany(y => Enumerable.Range(0, 200).Where(x => bitmap[x, y] != 0xFFFFFFFF).Select(x => (x, y))).ToList();
			return (inked.Select(p => p.y).Distinct().ToArray(), inked.Min(p => p.x), inked.Max(p => p.x));
		}

		[Fact]
		public void WordsWrapToTheWidthAndTheBlockIsCentred()
		{
			var wrapped = Ink(WrapMode.WordWrap);
			var single = Ink(WrapMode.NoWrap);
			// Two lines: the inked rows split into two bands with a gap between.
			Assert.Contains(wrapped.Rows, y => !wrapped.Rows.Contains(y + 1) && wrapped.Rows.Any(other => other > y + 1));
			Assert.DoesNotContain(single.Rows, y => !single.Rows.Contains(y + 1) && single.Rows.Any(other => other > y + 1));
			Assert.InRange(wrapped.Left + wrapped.Right, 190, 210);
			Assert.InRange(wrapped.Rows.Min() + wrapped.Rows.Max(), 90, 110);
		}
	}
}
