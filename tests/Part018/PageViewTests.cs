/*
 * Draws a filled box and a line of text on a section page, caches its page view as a bitmap and
 * checks the bitmap's size and pixels at screen resolution.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.Viewer.Common.Implementation;
using Xunit;

namespace Tests.Part018
{
	public class PageViewTests
	{
		[Fact]
		public void PageOfASectionDocumentIsCachedAsABitmapShowingItsBoxAndText()
		{
			var page = new Page { Width = 4, Height = 3 };
			page.BackColor = Color.Black;
			page.FillRect(0.5f, 0.5f, 1, 1);
			page.ForeColor = Color.Black;
			page.DrawText(new[] { "WWWW" }, 2, 0.5f, 1.5f, 0.5f);
			GraphicsPageView view = new SectionPageView(page);

			var cached = Assert.IsType<BitmapPageView>(view.AsCachable(CacheFormat.Bitmap));

			var bitmap = cached.Bitmap;
			var dpi = GraphicsPageView.ScreenResolution;
			Assert.Equal((int)System.Math.Ceiling(4 * dpi.X), bitmap.Width);
			Assert.Equal(view.Size, cached.Size);
			// The box spans 0.5 to 1.5 inches, so the pixel at one inch each way lies inside it,
			// while 3.5, 2.5 lies outside both box and text.
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel((int)(dpi.X), (int)(dpi.Y)).ToArgb());
			Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel((int)(dpi.X * 3.5), (int)(dpi.Y * 2.5)).ToArgb());
			var dark = 0;
			// Scans the text rectangle, x from 2 to 3.5 inches and y from 0.5 to 1, counting
			// pixels darker than half brightness.
			for (var x = (int)(2 * dpi.X); x < (int)(3.5 * dpi.X); x++)
				for (var y = (int)(0.5 * dpi.Y); y < (int)(dpi.Y); y++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
						dark++;
			Assert.True(dark > 20, "the text left no dark pixels");
		}
	}
}
