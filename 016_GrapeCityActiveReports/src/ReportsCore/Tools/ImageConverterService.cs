/*
 * Converts images for export or viewing through two shared instances. Convert first re-encodes
 * rotated JPEGs upright. The viewer instance then returns the image as it is. The export instance
 * passes PNG, JPEG, GIF and SVG through and sends other types to a Windows metafile converter, or
 * re-encodes them as PNG with GcBitmap. Null input and any failure yield an empty ImageInfo rather
 * than an exception.
 */
using System;
using System.ComponentModel;
using System.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Rendering.Image;
using GrapeCity.ActiveReports.Tools;
using GrapeCity.Documents.Imaging;

namespace GrapeCity.ActiveReports.ReportsCore.Tools
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class ImageConverterService : IImageConverterService
  {
    public static readonly IImageConverterService InstanceExport = new ImageConverterService(ConverterTypeEnum.Export);
    public static readonly IImageConverterService InstanceViewer = new ImageConverterService(ConverterTypeEnum.Viewer);

    const string MimeGif = "image/gif";
    const string MimePng = "image/png";
    const string MimeJpeg = "image/jpeg";
    const string MimeSvgXml = "image/svg+xml";
    const string MimeWmf = "image/wmf";
    const string MimeEmf = "image/emf";
    const string MimeXWmf = "image/x-wmf";
    const string MimeXEmf = "image/x-emf";

    /// <summary>
    /// Fetched on first use on Windows and cached per instance; elsewhere it stays null.
    /// </summary>
    IImageConverterService _emfConverter;
    ConverterTypeEnum _converterType;

    enum ConverterTypeEnum
    {
      Export,
      Viewer
    }

    private ImageConverterService(ConverterTypeEnum converterType)
    {
      _converterType = converterType;
    }

    ImageInfo IImageConverterService.Convert(ImageInfo imageInfo)
    {
      if (imageInfo == null || imageInfo.Stream == null)
        return new ImageInfo();
      try
      {
        // Rotation replaces imageInfo with a new JPEG only when the EXIF tag requires it.
        imageInfo = ApplyExifRotation(imageInfo);
      }
      catch (Exception)
      {
        return new ImageInfo();
      }
      switch (_converterType)
      {
        case ConverterTypeEnum.Viewer:
          return imageInfo;
        case ConverterTypeEnum.Export:
          if (imageInfo.MimeType == MimePng
            || imageInfo.MimeType == MimeJpeg
            || imageInfo.MimeType == MimeGif
            || imageInfo.MimeType == MimeSvgXml)
            return imageInfo;
          // Export of other MIME types falls through to conversion below, as does an unrecognized
          // converter type.
          break;
      }
      var isEmf = imageInfo.MimeType == MimeEmf
                  || imageInfo.MimeType == MimeXEmf || imageInfo.MimeType == MimeWmf || imageInfo.MimeType == MimeXWmf;
      try
      {
        if (PlatformHelper.IsWindows && _emfConverter == null)
          _emfConverter = WinCoreTools.GetEmfConverter();
        // Metafiles can be handled only by the Windows converter, so without it they become an
        // empty image. When that converter exists, it also handles non-metafiles. Otherwise those
        // go to the PNG re-encode.
        return isEmf ?
          _emfConverter?.Convert(imageInfo) ?? new ImageInfo() :
          _emfConverter?.Convert(imageInfo) ?? Convert(imageInfo);
      }
      catch (Exception)
      {
        return new ImageInfo();
      }
    }

    static ImageInfo Convert(ImageInfo imageInfo)
    {
      using (var bitmap = new GcBitmap())
      {
        bitmap.ApplyLicenseKey("YOUR_IMAGING_LICENSE_KEY");
        bitmap.Load(imageInfo.Stream);
        // Rewound so the original stream can still be read after the copy is saved.
        imageInfo.Stream.Position = 0;
        var stream = new MemoryStream();
        bitmap.SaveAsPng(stream);
        stream.Position = 0;
        return new ImageInfo(stream, MimePng);
      }
    }

    private static ImageInfo ApplyExifRotation(ImageInfo imageInfo)
    {
      try
      {
        // Only JPEG is inspected. Other types keep a null orientation and are returned unchanged.
        var orientation = imageInfo.MimeType == MimeJpeg ? imageInfo.Stream.GetExifOrientation() : null;
        imageInfo.Stream.Position = 0;
        if (orientation == null || orientation == ImageHelper.JpegExifOrientation.Normal)
          return imageInfo;
        using (var bitmap = GcBitmapRotationHelper.LoadUsingGcDoc(imageInfo.Stream).FixRotation())
        {
          var stream = new MemoryStream();
          bitmap.SaveAsJpeg(stream);
          stream.Position = 0;
          return new ImageInfo(stream, MimeJpeg);
        }
      }
      finally
      {
        // The input stream is rewound on every path, including when loading or saving throws.
        imageInfo.Stream.Position = 0;
      }
    }
  }
}
