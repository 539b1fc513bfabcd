/*
 * Checks the GDI image converter. An encoded stream that is already in one of the allowed formats
 * comes back as the same stream object with its format. A stream in any other format is re-encoded
 * into the first allowed format, and its pixels are kept.
 */
using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi;
using GrapeCity.ActiveReports.Core.Document.Utility;
using Xunit;
using ImageFormat = GrapeCity.ActiveReports.Document.Drawing.Imaging.ImageFormat;

namespace Tests.Part001
{
	public class GdiImageConverterTests
	{
		/// <summary>
		/// Builds a 4×3 bitmap with one red pixel at (1,1) and encodes it in the given format. The
		/// stream is rewound so the converter reads from its start, and the caller owns the
		/// returned stream.
		/// </summary>
		private static MemoryStream Encoded(System.Drawing.Imaging.ImageFormat format)
		{
			var stream = new MemoryStream();
			using (var bitmap = new Bitmap(4, 3))
			{
				bitmap.SetPixel(1, 1, Color.Red);
				bitmap.Save(stream, format);
			}
			stream.Position = 0;
			return stream;
		}

		[Fact]
		public void ImageInAnAllowedFormatPassesAndAnotherIsConvertedToTheFirstAllowed()
		{
			var png = Encoded(System.Drawing.Imaging.ImageFormat.Png);
			var same = GdiImageConverterService.Instance.Convert(png, new[] { ImageFormat.Jpeg, ImageFormat.Png }, false);
			Assert.Same(png, same.MemoryStream);
			Assert.Equal(ImageFormat.Png, same.ImageFormat);

			var converted = GdiImageConverterService.Instance.Convert(Encoded(System.Drawing.Imaging.ImageFormat.Bmp), new[] { ImageFormat.Png }, false);
			Assert.Equal(ImageFormat.Png, converted.ImageFormat);
			Assert.Equal(ImageFormat.Png, ImageHelper.GetImageFormat(new BinaryReader(converted.MemoryStream)));
			// Rewound because the format check above read from the stream, and the Bitmap must
			// decode from its first byte.
			converted.MemoryStream.Position = 0;
			using (var image = new Bitmap(converted.MemoryStream))
				Assert.Equal(Color.Red.ToArgb(), image.GetPixel(1, 1).ToArgb());
		}
	}
}
