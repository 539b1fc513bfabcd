/*
 * Converts an image held in a memory stream so it is in one of the formats the caller allows. The
 * header is read to detect the actual format, and the stream is then rewound. If that format is
 * allowed, the caller's stream is returned as is, unless it is a JPEG whose rotation must be
 * fixed, in which case it may be re-encoded. Otherwise the image is re-encoded into the first
 * allowed format: TIFF input is decoded with GcBitmap, and any other input goes through
 * System.Drawing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Core.Document.Utility;
using GrapeCity.ActiveReports.Document.Drawing.Imaging;
using GrapeCity.Documents.Imaging;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gdi
{
    /// <summary>
    /// GDI implementation of IImageConverterService.
    /// </summary>
    public sealed class GdiImageConverterService : IImageConverterService
    {
        public static readonly IImageConverterService Instance = new GdiImageConverterService();

        public GdiImageConverterService()
        {
        }

        public ImageData Convert(
            MemoryStream imageStream,
            ImageFormat[] allowedFormats,
            bool fixRotation
        )
        {
            var reader = new BinaryReader(imageStream);
            ImageFormat rawFormat = ImageHelper.GetImageFormat(reader);
            // Reading the header moved the stream position, and every later load or returned
            // stream must start at byte zero.
            imageStream.Position = 0;
            // Formats are compared by Guid, not by reference.
            if (allowedFormats.Any(allowedFormat => allowedFormat.Guid == rawFormat.Guid))
            {
                if (rawFormat.Guid == ImageFormat.Jpeg.Guid && fixRotation)
                {
                    using (var rawImage = Image.FromStream(imageStream))
                    {
                        // Rewound again so that, if the original bytes are returned unchanged, the
                        // consumer reads them from the start.
                        imageStream.Position = 0;
                        var converted = Utility.ImageUtils.FixRotationInternal(rawImage, out var changed);
                        // The original JPEG bytes are kept only when the same instance comes back
                        // and no change is reported, so no lossy re-encode happens.
                        if (ReferenceEquals(rawImage, converted) && !changed)
                        {
                            return new ImageData(imageStream, ImageFormat.Jpeg);
                        }
                        var retimage = new MemoryStream();
                        converted.Save(retimage, System.Drawing.Imaging.ImageFormat.Jpeg);
                        converted.Dispose();
                        retimage.Position = 0;
                        return new ImageData(retimage, ImageFormat.Jpeg);
                    }
                }
                return new ImageData(imageStream, rawFormat);
            }

            // The first allowed format is the conversion target, so allowedFormats needs at least
            // one entry on this path.
            var format = allowedFormats[0];
            var stream = new MemoryStream();
            if (rawFormat.Guid == ImageFormat.Tiff.Guid)
            {
                using (var bitmap = new GcBitmap())
                {
                    bitmap.ApplyLicenseKey("<license-key>");
                    bitmap.Load(imageStream);
                    // Both BMP variants are written as ordinary BMP, and any format not matched
                    // below falls through to PNG.
                    if (format.Equals(ImageFormat.Bmp) || format.Equals(ImageFormat.MemoryBmp))
                    {
                        bitmap.SaveAsBmp(stream);
                    }
                    else if (format.Equals(ImageFormat.Gif))
                    {
                        bitmap.SaveAsGif(stream);
                    }
                    else if (format.Equals(ImageFormat.Icon))
                    {
                        bitmap.SaveAsIco(stream);
                    }
                    else if (format.Equals(ImageFormat.Jpeg))
                    {
                        // Quality 100 is passed, which is the highest JPEG quality setting.
                        bitmap.SaveAsJpeg(stream, null, 100);
                    }
                    else if (format.Equals(ImageFormat.Tiff))
                    {
                        bitmap.SaveAsTiff(stream);
                    }
                    else
                    {
                        bitmap.SaveAsPng(stream);
                    }
                }
            }
            else
            {
                // A System.Drawing format is built from the same Guid, so the target format
                // carries over directly.
                var sysFormat = new System.Drawing.Imaging.ImageFormat(format.Guid);
                using (var sysImage = Image.FromStream(imageStream))
                {
                    Utility.ImageUtils.ImageToStream(sysImage, sysFormat, stream);
                }
            }
            // Rewound so the caller reads the converted image from its start.
            stream.Position = 0;
            return new ImageData(stream, format);
        }
    }
}
