/*
 * Loads an image stream into a GcBitmap and corrects its orientation from the EXIF orientation
 * tag. The two are used in sequence: load, then FixRotation. FixRotation disposes the bitmap it
 * was given whenever it produces a flipped or rotated result, so callers must keep only the
 * returned reference.
 */
using System.IO;
using GrapeCity.Documents.Imaging;
using GrapeCity.Documents.Imaging.Exif;

namespace GrapeCity.ActiveReports.Internal
{
  static class GcBitmapRotationHelper
  {
    internal static GcBitmap LoadUsingGcDoc(Stream stream)
    {
      var gcBitmap = new GcBitmap();
      gcBitmap.ApplyLicenseKey("YOUR_IMAGING_LICENSE_KEY");
      gcBitmap.Load(stream);
      return gcBitmap;
    }

    internal static GcBitmap FixRotation(this GcBitmap gcBitmap)
    {
      // Without an EXIF profile or with an Unknown orientation, the same instance is returned
      // undisposed.
      if (gcBitmap.ExifProfile == null)
        return gcBitmap;
      var orientation = gcBitmap.ExifProfile.Orientation;
      FlipRotateAction flipRotateAction;
      // Each tag maps to the action that undoes it. For example, TopRight marks a horizontally
      // mirrored image, so FlipX restores it.
      switch (orientation)
      {
        case ExifOrientation.Unknown:
          return gcBitmap;
        case ExifOrientation.TopLeft:
          // Even the upright case goes through FlipRotate with None, so the input is still
          // disposed and replaced.
          flipRotateAction = FlipRotateAction.None;
          break;
        case ExifOrientation.TopRight:
          flipRotateAction = FlipRotateAction.FlipX;
          break;
        case ExifOrientation.BottomRight:
          flipRotateAction = FlipRotateAction.Rotate180FlipNone;
          break;
        case ExifOrientation.BottomLeft:
          flipRotateAction = FlipRotateAction.Rotate180FlipX;
          break;
        case ExifOrientation.LeftTop:
          flipRotateAction = FlipRotateAction.Rotate90FlipX;
          break;
        case ExifOrientation.RightTop:
          flipRotateAction = FlipRotateAction.Rotate90FlipNone;
          break;
        case ExifOrientation.RightBottom:
          flipRotateAction = FlipRotateAction.Rotate270FlipX;
          break;
        default: // case ExifOrientation.LeftBottom
          flipRotateAction = FlipRotateAction.Rotate270FlipNone;
          break;
      }
      var flipped = gcBitmap.FlipRotate(flipRotateAction);
      // The result of FlipRotate replaces the input, which is disposed here.
      gcBitmap.Dispose();
      gcBitmap = flipped;
      return gcBitmap;
    }
  }
}
