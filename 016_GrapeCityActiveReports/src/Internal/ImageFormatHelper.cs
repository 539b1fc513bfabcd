/*
 * Writes a System.Drawing image to a stream and picks the format as it goes. WMF and EMF images
 * are recorded again as a new EMF+ metafile when the app domain is fully trusted; otherwise they
 * are written as PNG. In-memory bitmaps also become PNG, and any other image keeps its raw format.
 * Metafile recording is serialized on a lock object shared with the document base class.
 * ToInternalImage sends an image through this path into a memory stream and loads the report
 * document's own image type from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;

namespace GrapeCity.ActiveReports.Internal
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal static class ImageFormatHelper
  {
    private const float DefaultResolution = 96f;
    /// <summary>
    /// The same object the document base class exposes, so metafile recording here never overlaps
    /// other code that locks on it.
    /// </summary>
    private static readonly object MetafileLockObject = GrapeCity.ActiveReports.Core.Document.DocumentBase<GrapeCity.ActiveReports.Core.Document.Page>.MetafileLockObject;
    /// <summary>
    /// Null until a trust check throws SecurityException; after that IsFullTrust returns false
    /// without demanding again.
    /// </summary>
    private static bool? _isFullTrust;

    /// <summary>
    /// Formats are compared by Guid because ImageFormat instances that describe the same format
    /// need not be the same object.
    /// </summary>
    private static bool IsMetafile(this ImageFormat imageFormat)
    {
      return imageFormat.Guid == ImageFormat.Wmf.Guid || imageFormat.Guid == ImageFormat.Emf.Guid;
    }

    /// <summary>
    /// Returns the format actually written, which can differ from the image's RawFormat.
    /// </summary>
    internal static ImageFormat SaveToStream(this Image image, Stream stream)
    {
      ImageFormat rawFormat = image.RawFormat;
      if (rawFormat.IsMetafile())
      {
        if (IsFullTrust)
          return ImageFormatHelper.SaveAsMetafile(image, stream);
        rawFormat = ImageFormat.Png;
      }
      // MemoryBmp marks a bitmap built in memory rather than decoded from a file; such bitmaps are
      // written as PNG.
      if (rawFormat.Guid == ImageFormat.MemoryBmp.Guid)
        rawFormat = ImageFormat.Png;
      image.Save(stream, rawFormat);
      return rawFormat;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static ImageFormat SaveAsMetafile(Image image, Stream stream)
    {
      lock (ImageFormatHelper.MetafileLockObject)
      {
        // A 1x1 bitmap supplies a Graphics whose device context and DPI act as the reference
        // device for the new metafile.
        using (Bitmap bitmap = new Bitmap(1, 1))
        {
          using (Graphics graphics1 = Graphics.FromImage((Image) bitmap))
          {
            Image metafile = ImageFormatHelper.CreateMetafile(stream, graphics1, image);
            using (Graphics graphics2 = Graphics.FromImage(metafile))
              graphics2.DrawImageUnscaled(image, Point.Empty);
            // Releases the HDC that CreateMetafile took with GetHdc; this happens only after the
            // image has been drawn into the metafile.
            graphics1.ReleaseHdc();
            return metafile.RawFormat;
          }
        }
      }
    }

    private static bool IsFullTrust
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (ImageFormatHelper._isFullTrust.HasValue)
          return ImageFormatHelper._isFullTrust.Value;
        try
        {
          // The demand throws SecurityException under partial trust; if it passes, the domain must
          // also report itself fully trusted.
          new PermissionSet(PermissionState.Unrestricted).Demand();
          return AppDomain.CurrentDomain.IsFullyTrusted;
        }
        catch (SecurityException)
        {
          ImageFormatHelper._isFullTrust = new bool?(false);
        }
        return ImageFormatHelper._isFullTrust.Value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Image CreateMetafile(Stream dataStream, Graphics g, Image image)
    {
      // Here this branch handles WMF: the frame is measured in reference-device pixels as size
      // times device DPI over image DPI, with a zero resolution treated as 96. For example, 200 px
      // at 72 dpi on a 96 dpi device gives 200*96/72 ≈ 266.7 px.
      if (image.RawFormat.Guid != ImageFormat.Emf.Guid)
      {
        float num1 = g.DpiX;
        float num2 = g.DpiY;
        float num3 = (double) image.HorizontalResolution == 0.0 ? 96f : image.HorizontalResolution;
        float num4 = (double) image.VerticalResolution == 0.0 ? 96f : image.VerticalResolution;
        return (Image) new Metafile(dataStream, g.GetHdc(), new RectangleF(PointF.Empty, new SizeF(num1 * (float) image.Size.Width / num3, num2 * (float) image.Size.Height / num4)), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
      }
      // EMF keeps its physical size; GdiCompatible frame units are 0.01 mm, the unit
      // PhysicalDimension reports for metafiles.
      return (Image) new Metafile(dataStream, g.GetHdc(), new RectangleF(PointF.Empty, image.PhysicalDimension), MetafileFrameUnit.GdiCompatible, EmfType.EmfPlusDual);
    }

    /// <summary>
    /// Goes through SaveToStream, so a metafile may arrive as PNG when the domain is not fully
    /// trusted.
    /// </summary>
    public static GrapeCity.ActiveReports.Document.Drawing.Image ToInternalImage(this Image image)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        // The stream is rewound before being read back.
        image.SaveToStream((Stream) stream);
        stream.Position = 0L;
        return GrapeCity.ActiveReports.Document.Drawing.Image.FromStream((Stream) stream);
      }
    }
  }
}
