/*
 * Checks how an image drawn on a page hands out its data. A 3 by 2 bitmap keeps its BMP format and
 * width. ConvertImageData returns the stored bytes unchanged when BMP is among the allowed
 * formats, and re-encodes the image as PNG when only PNG is allowed.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;
using DrawingImage = GrapeCity.ActiveReports.Document.Drawing.Image;
using ImageFormat = GrapeCity.ActiveReports.Document.Drawing.Imaging.ImageFormat;

namespace Tests.Part009
{
	public class CanvasImageTests
	{
		[Fact]
		public void ImageIsGivenAsItIsInAnAllowedFormatElseReencoded()
		{
			var bmp = new MemoryStream();
			using (var bitmap = new Bitmap(3, 2))
				bitmap.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
			// Saving leaves the stream at its end, so it is rewound before FromStream reads the
			// bitmap.
			bmp.Position = 0;
			var page = new Page();
			page.DrawImage(DrawingImage.FromStream(bmp), 0, 0, 1, 1);
			var item = page.CanvasItems.OfType<ResourcedCanvasItem>().Single();
			Assert.Equal(ImageFormat.Bmp, item.Image.RawFormat);
			Assert.Equal(3, item.Image.Width);

			// The source is BMP and BMP is allowed, so the exact stored bytes come back.
			var asIs = item.ConvertImageData(new[] { ImageFormat.Png, ImageFormat.Bmp }, false);
			Assert.Equal(ImageFormat.Bmp, asIs.ImageFormat);
			Assert.Equal(item.Image.Data, asIs.MemoryStream.ToArray());

			var png = item.ConvertImageData(new[] { ImageFormat.Png }, false);
			Assert.Equal(ImageFormat.Png, png.ImageFormat);
			Assert.Equal(ImageFormat.Png, DrawingImage.FromStream(png.MemoryStream).RawFormat);
		}
	}
}
