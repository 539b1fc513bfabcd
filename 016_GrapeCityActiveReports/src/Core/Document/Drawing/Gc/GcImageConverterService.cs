using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Core.Document.Utility;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gc
{
	/// <summary>
	/// Converts images through GcBitmap: an image already in an allowed format is given back as it is (a JPEG
	/// turned upright by its EXIF orientation when asked), any other is decoded and saved in the first allowed
	/// format (a stream whose buffer can be read). GcBitmap reads no metafile: EMF and WMF go to the metafile converter, or give no stream without one.
	/// </summary>
	public sealed class GcImageConverterService : IImageConverterService
	{
		private readonly IImageConverterService _metafileConverter;

		public GcImageConverterService(IImageConverterService metafileConverter)
		{
			_metafileConverter = metafileConverter;
		}

		public ImageData Convert(MemoryStream imageStream, ImageFormat[] allowedFormats, bool fixRotation)
		{
			var rawFormat = ImageHelper.GetImageFormat(new BinaryReader(imageStream));
			imageStream.Position = 0;
			var allowed = allowedFormats.Any(f => f == rawFormat);
			if (allowed && !(fixRotation && rawFormat == ImageFormat.Jpeg))
				return new ImageData(Readable(imageStream), rawFormat);
			if (rawFormat == ImageFormat.Emf || rawFormat == ImageFormat.Wmf)
				return _metafileConverter?.Convert(imageStream, allowedFormats, fixRotation) ?? new ImageData(null, rawFormat);

			var format = allowed ? rawFormat : allowedFormats[0];
			var result = new MemoryStream();
			var bitmap = GcBitmapRotationHelper.LoadUsingGcDoc(imageStream);
			if (fixRotation)
				bitmap = bitmap.FixRotation();
			using (bitmap)
			{
				if (format == ImageFormat.Jpeg)
					bitmap.SaveAsJpeg(result, null, 100);
				else if (format == ImageFormat.Bmp || format == ImageFormat.MemoryBmp)
					bitmap.SaveAsBmp(result);
				else if (format == ImageFormat.Gif)
					bitmap.SaveAsGif(result);
				else if (format == ImageFormat.Tiff)
					bitmap.SaveAsTiff(result);
				else if (format == ImageFormat.Icon)
					bitmap.SaveAsIco(result);
				else
				{
					bitmap.SaveAsPng(result);
					format = ImageFormat.Png;
				}
			}
			result.Position = 0;
			return new ImageData(result, format);
		}

		/// <summary>The stream, or a copy of it when its buffer can't be read by its callers (GetBuffer).</summary>
		private static MemoryStream Readable(MemoryStream stream)
		{
			if (stream.TryGetBuffer(out _))
				return stream;
			var copy = new MemoryStream((int)stream.Length);
			stream.CopyTo(copy);
			copy.Position = 0;
			return copy;
		}
	}
}
