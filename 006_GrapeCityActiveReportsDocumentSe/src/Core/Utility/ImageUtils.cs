using System.Drawing;
using System.IO;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.Document.Utility
{
	/// <summary>
	/// Operations on GDI+ images.
	/// </summary>
	public static class ImageUtils
	{
		private const int OrientationTag = 0x0112;

		/// <summary>
		/// Turns the image as its EXIF orientation says: a new image, without the orientation, when it had to be
		/// turned or flipped, else the image itself.
		/// </summary>
		public static Image FixRotationInternal(Image image, out bool changed)
		{
			changed = false;
			if (!image.PropertyIdList.Contains(OrientationTag))
				return image;
			RotateFlipType turn;
			switch (image.GetPropertyItem(OrientationTag).Value[0])
			{
				case 2: turn = RotateFlipType.RotateNoneFlipX; break;
				case 3: turn = RotateFlipType.Rotate180FlipNone; break;
				case 4: turn = RotateFlipType.Rotate180FlipX; break;
				case 5: turn = RotateFlipType.Rotate90FlipX; break;
				case 6: turn = RotateFlipType.Rotate90FlipNone; break;
				case 7: turn = RotateFlipType.Rotate270FlipX; break;
				case 8: turn = RotateFlipType.Rotate270FlipNone; break;
				default: return image;
			}
			var turned = new Bitmap(image);
			turned.RotateFlip(turn);
			changed = true;
			return turned;
		}

		/// <summary>
		/// Writes the image to the stream in the format, or as PNG when GDI+ has no encoder for the format.
		/// </summary>
		public static void ImageToStream(Image image, System.Drawing.Imaging.ImageFormat format, Stream stream)
		{
			var encoder = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().FirstOrDefault(e => e.FormatID == format.Guid);
			image.Save(stream, encoder != null ? format : System.Drawing.Imaging.ImageFormat.Png);
		}
	}
}
