/*
 * Re-encodes raw image bytes into a requested format and writes them to a stream. The chart
 * library's format is mapped onto the document library's by comparing Guids, and the bytes are
 * passed to GcImageConverterService. If the converter returns no stream, the original bytes are
 * written unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Chart.Drawing.Imaging;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class ImageConverter2
	{
		public static void ConvertImage(byte[] data, Stream stream, Chart.Drawing.Imaging.ImageFormat imageFormat)
		{
			// Png covers both the Png case and any Guid not matched by the branches below.
			var format = Document.Drawing.Imaging.ImageFormat.Png;
			if (imageFormat.Guid != Chart.Drawing.Imaging.ImageFormat.Png.Guid)
			{
				if (imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.Jpeg.Guid)
				{
					format = Document.Drawing.Imaging.ImageFormat.Jpeg;
				}
				else if (imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.Gif.Guid)
				{
					format = Document.Drawing.Imaging.ImageFormat.Gif;
				}
				else if (imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.Bmp.Guid || imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.MemoryBmp.Guid)
				{
					format = Document.Drawing.Imaging.ImageFormat.Bmp;
				}
				else if (imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.Tiff.Guid)
				{
					format = Document.Drawing.Imaging.ImageFormat.Tiff;
				}
				else if (imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.Wmf.Guid)
				{
					format = Document.Drawing.Imaging.ImageFormat.Wmf;
				}
				else if (imageFormat.Guid == Chart.Drawing.Imaging.ImageFormat.Emf.Guid)
				{
					format = Document.Drawing.Imaging.ImageFormat.Emf;
				}
			}

			// The converter is given a one-element array, so only the chosen format is offered.
			var memoryStream = Convert(new MemoryStream(data), new[] { format });
			if (memoryStream != null)
			{
				// GetBuffer returns the whole underlying array, which can be longer than the data,
				// so only Length bytes are written.
				stream.Write(memoryStream.GetBuffer(), 0, (int) memoryStream.Length);
			}
			else
			{
				stream.Write(data, 0, data.Length);
			}
		}

		private static MemoryStream Convert(MemoryStream inputStream, IEnumerable<Document.Drawing.Imaging.ImageFormat> formats)
		{
			var converter = new GcImageConverterService(null);
			var tuple = converter.Convert(inputStream, formats.ToArray(), true);
			return tuple.MemoryStream;
		}
	}
}
