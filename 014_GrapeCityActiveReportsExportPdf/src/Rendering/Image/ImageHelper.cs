using System.Drawing;
using System.IO;
using Formats = GrapeCity.ActiveReports.Document.Drawing.Imaging.ImageFormat;

namespace GrapeCity.ActiveReports.Rendering.Image
{
	/// <summary>
	/// The MIME type and the EXIF orientation of image bytes.
	/// </summary>
	public static class ImageHelper
	{
		/// <summary>
		/// The orientation tag (0x0112) of a JPEG's EXIF data.
		/// </summary>
		public enum JpegExifOrientation
		{
			Normal = 1,
			FlipHorizontal,
			Rotate180,
			FlipVertical,
			Transpose,
			Rotate90,
			Transverse,
			Rotate270
		}

		/// <summary>
		/// The MIME type of the image bytes, told by their first bytes; null when they are no known image.
		/// </summary>
		public static string GetMimeType(byte[] data)
		{
			var format = GrapeCity.ActiveReports.Core.Document.Utility.ImageHelper.GetImageFormat(new BinaryReader(new MemoryStream(data)));
			if (format == Formats.Png) return "image/png";
			if (format == Formats.Jpeg) return "image/jpeg";
			if (format == Formats.Gif) return "image/gif";
			if (format == Formats.Bmp) return "image/bmp";
			if (format == Formats.Tiff) return "image/tiff";
			if (format == Formats.Icon) return "image/x-icon";
			if (format == Formats.Emf) return "image/x-emf";
			if (format == Formats.Wmf) return "image/x-wmf";
			if (format == Formats.Svg) return "image/svg+xml";
			return null;
		}

		/// <summary>
		/// The EXIF orientation of the image in the stream, null when it has none or can't be read.
		/// </summary>
		public static JpegExifOrientation? GetExifOrientation(this Stream stream)
		{
			try
			{
				using (var image = System.Drawing.Image.FromStream(stream, false, false))
				{
					foreach (var item in image.PropertyItems)
						if (item.Id == 0x0112 && item.Value.Length >= 2)
							return (JpegExifOrientation)(item.Value[0] | item.Value[1] << 8);
				}
			}
			catch (System.ArgumentException)
			{
			}
			return null;
		}
	}
}
