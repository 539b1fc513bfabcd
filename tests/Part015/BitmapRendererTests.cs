/*
 * Checks the raster renderer of the imaging library by drawing onto small GcBitmaps and reading
 * single pixels back as 32-bit ARGB words, which are compared with the colour constants or with
 * channel ranges. Most tests build their page through Page: it creates an opaque bitmap, hands a
 * graphics cleared to white to a callback, and returns the bitmap after the graphics is disposed.
 * The other tests drive BitmapRenderer directly with regions and raw colours. The cases cover
 * shape coverage and a PNG round trip, flip and rotate, anti-aliased edges, gradient and hatch
 * brushes, fill rules, the multiply blend, transforms with clips, the bilevel mask and a refused
 * target.
 */
using System;
using System.Drawing;
using System.IO;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using Xunit;
using Brush = GrapeCity.Documents.Drawing.Brush;
using SolidBrush = GrapeCity.Documents.Drawing.SolidBrush;
using HatchBrush = GrapeCity.Documents.Drawing.HatchBrush;
using HatchStyle = GrapeCity.Documents.Drawing.HatchStyle;
using LinearGradientBrush = GrapeCity.Documents.Drawing.LinearGradientBrush;
using FillMode = GrapeCity.Documents.Drawing.FillMode;
using DashStyle = GrapeCity.Documents.Drawing.DashStyle;
using Region = GrapeCity.Documents.Imaging.Region;

namespace Tests.Part015
{
	public class BitmapRendererTests
	{
		/// <summary>
		/// Colours as ARGB words with alpha in the top byte, so they compare directly with what the
		/// GcBitmap indexer returns.
		/// </summary>
		private const uint White = 0xFFFFFFFF, Red = 0xFFFF0000, Blue = 0xFF0000FF, Black = 0xFF000000;

		/// <summary>
		/// The graphics is disposed before the bitmap is returned, so every call made in the
		/// callback has reached the pixels when a test reads them.
		/// </summary>
		private static GcBitmap Page(int width, int height, Action<GcBitmapGraphics> draw)
		{
			var bitmap = new GcBitmap(width, height, true);
			using (var g = bitmap.CreateGraphics(Color.White))
				draw(g);
			return bitmap;
		}

		/// <summary>
		/// Picks one 8-bit channel out of an ARGB word: a shift of 16 gives red and 0 gives blue;
		/// for example 0xFFAABBCC shifted by 16 and cast to byte is 0xAA.
		/// </summary>
		private static byte Channel(uint color, int shift) => (byte)(color >> shift);

		[Fact]
		public void APageOfShapesShowsInItsPixelsAndSurvivesPng()
		{
			var page = Page(100, 100, g =>
			{
				g.FillRectangle(new RectangleF(10, 10, 30, 20), new SolidBrush(Color.Red));
				g.FillEllipse(new RectangleF(50, 50, 40, 40), new SolidBrush(Color.Blue));
				g.DrawRectangle(new RectangleF(5, 60, 30, 30), Color.Black, 2, DashStyle.Solid);
			});
			// The page is saved as PNG and loaded into a second bitmap, so the same exact-colour
			// checks run on both and show that the round trip keeps every tested pixel.
			var loaded = new GcBitmap();
			using (var png = new MemoryStream())
			{
				page.SaveAsPng(png);
				// Saving leaves the stream at its end, so it is rewound before Load reads it back.
				png.Position = 0;
				loaded.Load(png);
			}
			foreach (var bitmap in new[] { page, loaded })
			{
				// The red rectangle spans x 10 to 40 and y 10 to 30, so (39,29) is its last pixel
				// inside, (40,30) lies just past both edges and (9,15) lies just left of it.
				Assert.Equal(Red, bitmap[10, 10]);
				Assert.Equal(Red, bitmap[39, 29]);
				Assert.Equal(White, bitmap[40, 30]);
				Assert.Equal(White, bitmap[9, 15]);
				Assert.Equal(Blue, bitmap[70, 70]);
				// (52,52) is inside the ellipse's bounding square but about 24.7 from the centre
				// (70,70), beyond the radius of 20, so it stays white.
				Assert.Equal(White, bitmap[52, 52]);
				// The 2-pixel outline straddles the left edge at x 5, so (5,75) is inked, while
				// (20,75) inside the rectangle stays white because DrawRectangle only strokes.
				Assert.Equal(Black, bitmap[5, 75]);
				Assert.Equal(White, bitmap[20, 75]);
			}
		}

		[Fact]
		public void FlipRotateTurnsClockwiseThenFlips()
		{
			var bitmap = new GcBitmap(2, 1, true);
			bitmap[0, 0] = Red;
			bitmap[1, 0] = Blue;
			// A quarter turn clockwise makes the 2x1 strip a 1x2 strip with the former left (red)
			// pixel on top and blue below; FlipX on the original swaps the two pixels, so blue
			// comes first.
			var turned = bitmap.FlipRotate(FlipRotateAction.Rotate90FlipNone);
			Assert.Equal((1, 2), (turned.PixelWidth, turned.PixelHeight));
			Assert.Equal(Red, turned[0, 0]);
			Assert.Equal(Blue, turned[0, 1]);
			Assert.Equal(Blue, bitmap.FlipRotate(FlipRotateAction.FlipX)[0, 0]);
		}

		[Fact]
		public void AnEdgeThroughAPixelBlendsByTheShareCovered()
		{
			var page = Page(20, 20, g => g.FillRectangle(new RectangleF(4.5f, 2, 10, 10), new SolidBrush(Color.Black)));
			// Half of column 4 is covered; the 3x3 samples put 1 of 3 columns inside.
			byte grey = Channel(page[4, 5], 16);
			// Two of the three sample columns are white, so the red channel lands near two thirds
			// of 255, about 170; the range leaves room for rounding.
			Assert.InRange(grey, 150, 190);
			Assert.Equal(Black, page[5, 5]);
			var aliased = Page(20, 20, g =>
			{
				// With Aliased set a pixel is filled only when its centre is covered: column 4's
				// centre at 4.5 lies on the edge and the test expects it left white, while column
				// 5's centre at 5.5 is inside.
				g.Renderer.Aliased = true;
				g.FillRectangle(new RectangleF(4.5f, 2, 10, 10), new SolidBrush(Color.Black));
			});
			Assert.Equal(White, aliased[4, 5]);
			Assert.Equal(Black, aliased[5, 5]);
			// A gradient takes rows by their centres as a solid colour does: a top edge at 2.3
			// takes in row 2, whose centre is 2.5.
			var gradient = Page(20, 20, g =>
			{
				g.Renderer.Aliased = true;
				// Both gradient stops are black, so any covered pixel must be exactly black
				// wherever it lies along the gradient.
				g.FillRectangle(new RectangleF(0, 2.3f, 10, 5), new LinearGradientBrush(Color.Black, Color.Black));
			});
			Assert.Equal(Black, gradient[5, 2]);
		}

		[Fact]
		public void ALinearGradientRunsFromStartToEndColour()
		{
			var page = Page(100, 10, g => g.FillRectangle(new RectangleF(0, 0, 100, 10), new LinearGradientBrush(Color.Black, Color.White)));
			// The blue channel at the first, middle and last columns traces the ramp: near 0, near
			// 128 halfway and near 255 at the end.
			Assert.InRange(Channel(page[0, 5], 0), 0, 5);
			Assert.InRange(Channel(page[50, 5], 0), 120, 135);
			Assert.InRange(Channel(page[99, 5], 0), 250, 255);
		}

		[Fact]
		public void AHatchRepeatsItsPatternEveryEightPixels()
		{
			// The test expects the cross hatch on rows and columns at multiples of 8: (3,8) lies
			// on row 8 and (16,21) on column 16, while (3,5) and (12,27) meet neither and show
			// BackColor.
			var brush = new HatchBrush(HatchStyle.Cross) { ForeColor = Color.Red, BackColor = Color.Blue };
			var page = Page(32, 32, g => g.FillRectangle(new RectangleF(0, 0, 32, 32), brush));
			Assert.Equal(Red, page[3, 8]);
			Assert.Equal(Red, page[16, 21]);
			Assert.Equal(Blue, page[3, 5]);
			Assert.Equal(Blue, page[12, 27]);
		}

		[Fact]
		public void OverlappingFiguresFollowTheFillRule()
		{
			var square = new[] { new PointF(0, 0), new PointF(20, 0), new PointF(20, 20), new PointF(0, 20), new PointF(10, 10), new PointF(30, 10), new PointF(30, 30), new PointF(10, 30) };
			var alternate = Page(40, 40, g => g.FillPolygon(square, new SolidBrush(Color.Black), FillMode.Alternate));
			// One polygon that runs around the second square the same way: the overlap is
			// crossed twice, so even-odd leaves it empty and non-zero fills it.
			var path = new GraphicsPath { FillMode = FillMode.Winding };
			// Both rectangles are added in the same direction, so the overlap at (15,15) has a
			// winding number of 2 and the Winding mode fills it; (25,25) is covered by the second
			// rectangle alone.
			path.AddRectangle(new RectangleF(0, 0, 20, 20));
			path.AddRectangle(new RectangleF(10, 10, 20, 20));
			var winding = Page(40, 40, g => g.FillPath(path, new SolidBrush(Color.Black)));
			Assert.Equal(Black, alternate[5, 5]);
			Assert.Equal(Black, winding[15, 15]);
			Assert.Equal(Black, winding[25, 25]);
			// A path with no FillMode set is expected to fill even-odd, which leaves the doubly
			// covered (15,15) white.
			var evenOdd = new GraphicsPath();
			evenOdd.AddRectangle(new RectangleF(0, 0, 20, 20));
			evenOdd.AddRectangle(new RectangleF(10, 10, 20, 20));
			Assert.Equal(White, Page(40, 40, g => g.FillPath(evenOdd, new SolidBrush(Color.Black)))[15, 15]);
		}

		[Fact]
		public void MultiplyMixesTheColourWithWhatIsBelow()
		{
			var bitmap = new GcBitmap(10, 10, true);
			var renderer = new BitmapRenderer(bitmap);
			// The renderer works on the bitmap with no graphics object; the whole bitmap is first
			// filled with 0xFFFF8000 in the default blend mode.
			renderer.FillRegion(new Region(new RectangleF(0, 0, 10, 10)), 0xFFFF8000);
			renderer.BlendMode = BlendMode.Multiply;
			// Multiply scales each channel by the new one over 255: red 0xFF times 0x80 gives
			// 0x80, green 0x80 times 0xFF gives 0x80, blue 0 times 0xFF stays 0, hence 0xFF808000
			// in rows 0 to 4, while rows 5 to 9 keep the first fill.
			renderer.FillRegion(new Region(new RectangleF(0, 0, 10, 5)), 0xFF80FFFF);
			Assert.Equal(0xFF808000u, bitmap[5, 2]);
			Assert.Equal(0xFFFF8000u, bitmap[5, 7]);
		}

		[Fact]
		public void TransformAndPushedClipPlaceWhatIsDrawn()
		{
			var image = new GcBitmap(2, 2, true);
			image[0, 0] = Red;
			image[1, 1] = Blue;
			var page = Page(40, 40, g =>
			{
				// The translation moves everything drawn after it 10 pixels right, the clip region
				// made from it included, so the image and both fills shift together.
				g.Transform = System.Numerics.Matrix3x2.CreateTranslation(10, 0);
				// The 2x2 image is scaled to 20x20, so each source pixel becomes a 10x10 block:
				// red at x 10 to 20 and y 0 to 10, blue at x 20 to 30 and y 10 to 20 after the
				// shift.
				g.DrawImage(image, new RectangleF(0, 0, 20, 20), null, ImageAlign.ScaleImage);
				var clip = g.CreateClipRegion(new RectangleF(0, 25, 5, 10));
				// Between PushClip and PopClip the wide fill is cut to x 10 to 15, so (12,30) is
				// black and (20,30) white; the fill after PopClip spans the full width again,
				// which (20,37) shows.
				g.PushClip(clip);
				g.FillRectangle(new RectangleF(-10, 25, 40, 10), Color.Black);
				g.PopClip(clip);
				g.FillRectangle(new RectangleF(-10, 36, 40, 2), Color.Black);
			});
			Assert.Equal(White, page[5, 5]);
			Assert.Equal(Red, page[15, 5]);
			Assert.Equal(Blue, page[25, 15]);
			Assert.Equal(White, page[25, 5]);
			Assert.Equal(Black, page[12, 30]);
			Assert.Equal(White, page[20, 30]);
			Assert.Equal(Black, page[20, 37]);
		}

		[Fact]
		public void TheBilevelMaskRecordsThePaintedPixels()
		{
			var bitmap = new GcBitmap(16, 16, true);
			var mask = new BilevelBitmap(16, 16);
			// With bilevelMask set the test expects each pixel the renderer paints to be marked in
			// the mask as well, and pixels outside the region to stay unmarked.
			var renderer = new BitmapRenderer(bitmap) { bilevelMask = mask };
			renderer.FillRegion(new Region(new RectangleF(2, 2, 4, 4)), Red);
			Assert.True(mask[3, 3]);
			Assert.False(mask[8, 3]);
		}

		[Fact]
		public void ATransparentTargetWithPremultipliedAlphaIsRefused()
		{
			// The extra arguments make a transparent 96 DPI bitmap with premultiplied alpha;
			// Assert.Throws matches the exact type, so the first fill must throw a plain
			// Exception.
			var bitmap = new GcBitmap(8, 8, false, 96, 96, true);
			var renderer = new BitmapRenderer(bitmap);
			Assert.Throws<Exception>(() => renderer.FillRegion(new Region(new RectangleF(0, 0, 4, 4)), Red));
		}
	}
}
