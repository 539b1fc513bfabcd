/*
 * Lays out formatted HTML as boxes against a stub metrics provider, working in twips. List parses
 * markup into a block box and returns its first and last child elements. Run wraps an element in a
 * decimal list marker box, used here as a plain measurable inline box. The tests cover line height
 * and placing boxes on a shared baseline. They also cover handing on a box that overflows its
 * line, marker space and padding on either text direction, marker numbering and where an outside
 * marker sits.
 */
using System.Drawing;
using System.Xml;
using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.FormattedText;
using GrapeCity.ActiveReports.FormattedText.Layout.Boxes;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;
using Xunit;

namespace Tests.Part011
{
	// Lines and list items of formatted text (part 011's LineBox and ListItemContainerBox).
	public class BoxTests
	{
		// Font metrics in twips: the baseline at 16 twips a point.
		private sealed class Metrics : ITextMetricsProvider
		{
			/// <summary>
			/// For the 10-point context font this gives 160, 40 and 240; the last matches the
			/// 240-twip line rectangles used below.
			/// </summary>
			public FontMetrics GetFontMetrics(FontInfo font) => new FontMetrics(font.Size * 16, font.Size * 4, font.Size * 24);
		}

		private static readonly LayoutContext Context = new LayoutContext(new Metrics(), new FontInfo("Arial", 10, GrapeCity.ActiveReports.Drawing.FontStyle.Normal, FontWeight.Normal, FontDecoration.None));

		private static (BlockBox list, XmlElement[] items) List(string html)
		{
			var document = new XmlDocument();
			document.LoadXml(html);
			var list = new BlockBox(new StyledElement(document.DocumentElement), null, BoxType.Block, Context);
			// With one child both entries are the same element; with no children the array is
			// empty.
			return (list, document.DocumentElement.ChildNodes.Count == 0 ? new XmlElement[0] : new[] { (XmlElement)document.DocumentElement.ChildNodes[0], (XmlElement)document.DocumentElement.LastChild });
		}

		private static ListMarkerBox Run(BlockBox block, XmlElement element) => new ListMarkerBox(block, ListStyleType.Decimal, 1, 1, element, Context);

		[Fact]
		public void ANormalLineIsATenthHigherThanItsFontAndAPercentageScalesTheFont()
		{
			var (_, items) = List("<div><p>a</p><p style=\"line-height: 150%; font-size: 20px\">b</p></div>");

			Assert.Equal(231f, LineBox.DetermineLineHeight(StyleResolver.ResolveStyle(items[0], PseudoSelectors.None, false), items[0], PseudoSelectors.None), 3);
			// 20px at 15 twips a pixel is 300 twips, and 150% of that is 450.
			Assert.Equal(450f, LineBox.DetermineLineHeight(StyleResolver.ResolveStyle(items[1], PseudoSelectors.None, false), items[1], PseudoSelectors.None), 3);
		}

		[Fact]
		public void BoxesFollowEachOtherOnTheBaselineAndSubscriptsDropByHalfTheirFont()
		{
			var (block, items) = List("<div><span>a</span><span style=\"vertical-align: sub\">b</span></div>");
			// The block is measured first so that its ChildSize can bound the two inline boxes.
			block.Measure(new SizeF(5000, 5000));
			var first = Run(block, items[0]);
			var second = Run(block, items[1]);
			first.Measure(block.ChildSize);
			second.Measure(block.ChildSize);
			var line = new LineBox(new RectangleF(0, 0, 5000, 240), block, first, Context);

			// A null return means the box was taken onto the line.
			Assert.Null(line.AddBox(first));
			Assert.Null(line.AddBox(second));

			Assert.Equal(new PointF(0, 0), first.Location);
			// 10 pt is 200 twips: the subscript goes down by 100.
			Assert.Equal(first.Size.Width, second.Location.X, 3);
			Assert.Equal(100f, second.Location.Y, 3);
			Assert.Equal(100f, line.SubShift, 3);
		}

		[Fact]
		public void ABoxThatDoesNotFitGoesWholeToTheNextLineUnlessItOpensTheLine()
		{
			var (block, items) = List("<div><span>a</span><span>b</span></div>");
			var first = Run(block, items[0]);
			var second = Run(block, items[1]);
			first.Measure(new SizeF(5000, 5000));
			second.Measure(new SizeF(5000, 5000));
			var line = new LineBox(new RectangleF(0, 0, first.Size.Width / 2, 240), block, first, Context);

			Assert.Null(line.AddBox(first));
			// The line is half as wide as the first box, yet that box stays because it opens the
			// line. The second box does not fit and is handed back whole to start the next line.
			Assert.Same(second, line.AddBox(second));
			Assert.Single(line.Boxes);
		}

		[Fact]
		public void AListItemKeepsAThirdOfItsFontForItsMarkerOnItsStartSide()
		{
			var (list, items) = List("<ul><li style=\"font-size: 12pt\">a</li><li style=\"direction: rtl\">b</li></ul>");

			var ltr = new ListItemContainerBox(new StyledElement(items[0]), list, Context);
			var rtl = new ListItemContainerBox(new StyledElement(items[1]), list, Context);

			// 12 pt / 3 x 15 = 60 twips on the left; in right-to-left text 10 pt gives 50 on the right, and
			// the list's default 40px padding (600 twips) moves from the left to the marker side.
			Assert.Equal(60f, ltr.BoxModel.Margins[3]);
			// Index 3 holds the left margin and index 1 the right. The right-to-left item's right
			// margin is the 600-twip padding plus its 50-twip marker space, and -600 on the left
			// cancels the padding there.
			Assert.Equal(-600f, rtl.BoxModel.Margins[3]);
			Assert.Equal(650f, rtl.BoxModel.Margins[1]);
			Assert.Equal(50f, rtl.StaticSize.Width);
		}

		[Fact]
		public void NumberedMarkersCountOnlyTheListItemsBeforeThem()
		{
			var (list, items) = List("<ol style=\"list-style-type: decimal-leading-zero\"><li>a</li><li>b</li></ol>");
			var first = new ListItemContainerBox(new StyledElement(items[0]), list, Context);
			// A plain block box for the same element sits between the two items and must not be
			// counted.
			var other = new BlockBox(new StyledElement(items[1]), list, BoxType.Block, Context);
			var second = new ListItemContainerBox(new StyledElement(items[1]), list, Context);
			list.Children.Add(first);
			list.Children.Add(other);
			list.Children.Add(second);

			second.EnsureMarker();

			// Only the two list items count, so the second item is number 2, written with a
			// leading zero.
			Assert.Equal("02.", second.Marker.Text);
			Assert.Equal(2, ListItemContainerBox.CountListItems(list));
		}

		[Fact]
		public void AnOutsideMarkerOfARightToLeftItemStandsPastItsContent()
		{
			var (list, items) = List("<ul><li style=\"direction: rtl\">a</li></ul>");
			var item = new ListItemContainerBox(new StyledElement(items[0]), list, Context);
			list.Children.Add(item);
			item.Children.Add(Run(item, items[0]));
			item.EnsureMarker();

			var size = item.Measure(new SizeF(4000, 4000));

			Assert.Single(item.Lines);
			// The marker's X lies 600 twips short of the measured width, putting it on the right,
			// past the content.
			Assert.Equal(size.Width - 600f, item.Marker.Location.X);
			// The marker's Y lines its baseline up with the first line's baseline.
			Assert.Equal(item.Lines[0].Baseline - item.Marker.Baseline, item.Marker.Location.Y);
		}
	}
}
