using System.IO;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;

namespace GrapeCity.ActiveReports.Core.Document
{
	/// <summary>
	/// Converts images of a document into one of the formats a consumer accepts.
	/// </summary>
	public interface IImageConverterService
	{
		/// <summary>
		/// Gives the image in one of the allowed formats, converting it when it is in none of them.
		/// </summary>
		ImageData Convert(MemoryStream imageStream, ImageFormat[] allowedFormats, bool fixRotation);
	}

	/// <summary>
	/// Encoded image bytes and their format.
	/// </summary>
	public sealed class ImageData
	{
		public ImageData(MemoryStream memoryStream, ImageFormat format)
		{
			MemoryStream = memoryStream;
			ImageFormat = format;
		}

		public MemoryStream MemoryStream { get; }
		public ImageFormat ImageFormat { get; }
	}
}
