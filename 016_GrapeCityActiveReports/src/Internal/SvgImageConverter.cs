/*
 * Renders SVG content either to a PNG raster or back to SVG fitted into a target box, with
 * stretching, clipping and alignment applied. Input sizes are multiplied by 96, the default
 * resolution, to get pixels. Both conversion methods rewind the input stream, leave it open, and
 * return a new stream rewound to 0, which the caller then owns.
 */
using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.Documents.Imaging;
using GrapeCity.Documents.Svg;

namespace GrapeCity.ActiveReports.Internal
{
  internal class SvgImageConverter
  {
    private const float DefaultResolution = 96f;

    internal static MemoryStream ConvertToPng(MemoryStream svgStream, SizeF size)
    {
      svgStream.Position = 0L;
      MemoryStream pngStream = new MemoryStream();
      using (GcSvgDocument svgDoc = GcSvgDocument.FromStream((Stream) svgStream))
      {
        // Pixel size is size times 96, truncated: 2 x 1.5 gives a 192 x 144 bitmap.
        using (GcBitmap gcBitmap = new GcBitmap((int) ((double) size.Width * 96.0), (int) ((double) size.Height * 96.0), false, 96f, 96f, false))
        {
          gcBitmap.ApplyLicenseKey("YOUR-LICENSE-KEY");
          // The transparent background keeps areas the SVG leaves uncovered transparent in the
          // PNG.
          using (GcBitmapGraphics graphics = gcBitmap.CreateGraphics(new Color?((Color)Color.Transparent)))
          {
            RectangleF targetRectForDrawing = new RectangleF(0.0f, 0.0f, size.Width * 96f, size.Height * 96f);
            graphics.DrawSvg(svgDoc, targetRectForDrawing);
          }
          gcBitmap.SaveAsPng((Stream) pngStream);
          pngStream.Position = 0L;
          return pngStream;
        }
      }
    }

    internal static MemoryStream ApplyImageSizingToSvg(
      MemoryStream stream,
      RectangleF target,
      PictureAlignment alignment,
      bool isClipped,
      bool resizable)
    {
      stream.Position = 0L;
      MemoryStream xml = new MemoryStream();
      // The whole target, origin included, is scaled to pixels; only its width and height are used
      // later.
      target = new RectangleF(target.X * 96f, target.Y * 96f, target.Width * 96f, target.Height * 96f);
      using (GcSvgGraphics graphics = new GcSvgGraphics(target.Width, target.Height))
      {
        using (GcSvgDocument svgDoc = GcSvgDocument.FromStream((Stream) stream))
        {
          graphics.ApplyLicenseKey("YOUR-LICENSE-KEY");
          if (resizable)
            svgDoc.RootSvg.PreserveAspectRatio = new SvgPreserveAspectRatio?(SvgPreserveAspectRatio.None);
          RectangleF targetRectForDrawing;
          if (isClipped)
          {
            // Clipped mode measures the SVG's natural size at 96 dpi and draws it at that size.
            // The view box is shifted by the alignment offset, so content past the target-sized
            // canvas lies outside it.
            RectangleF rectangleF2 = svgDoc.Measure(PointF.Empty, 96f);
            RectangleF alignmentViewBox = SvgImageConverter.CalculateAlignmentViewBox(rectangleF2, target, alignment);
            svgDoc.RootSvg.ViewBox = new SvgViewBox?(new SvgViewBox(alignmentViewBox.X, alignmentViewBox.Y, rectangleF2.Width, rectangleF2.Height));
            targetRectForDrawing = new RectangleF(0.0f, 0.0f, rectangleF2.Width, rectangleF2.Height);
          }
          else
            targetRectForDrawing = new RectangleF(0.0f, 0.0f, target.Width, target.Height);
          graphics.DrawSvg(svgDoc, targetRectForDrawing);
          graphics.ToSvgDocument().Save((Stream) xml);
          xml.Position = 0L;
        }
      }
      return xml;
    }

    /// <summary>
    /// Finds the source origin shift that brings the chosen corner or the center of the source to
    /// the window origin. TopLeft and unlisted values keep the source origin. For a 300x200 source
    /// at (0,0) and a 100x50 target, BottomRight gives (200,150) and Center gives (100,75). The
    /// width and height come from the target, and ApplyImageSizingToSvg uses only X and Y.
    /// </summary>
    internal static RectangleF CalculateAlignmentViewBox(
      RectangleF sourceImageSize,
      RectangleF targetImageSize,
      PictureAlignment pictureAlignment)
    {
      float x = sourceImageSize.X;
      float y = sourceImageSize.Y;
      float width = targetImageSize.Width;
      float height = targetImageSize.Height;
      switch (pictureAlignment)
      {
        case PictureAlignment.BottomRight:
          x += sourceImageSize.Width - targetImageSize.Width;
          y += sourceImageSize.Height - targetImageSize.Height;
          break;
        case PictureAlignment.BottomLeft:
          y += sourceImageSize.Height - targetImageSize.Height;
          break;
        case PictureAlignment.TopRight:
          x += sourceImageSize.Width - targetImageSize.Width;
          break;
        case PictureAlignment.Center:
          float num1 = sourceImageSize.Width / 2f;
          float num2 = sourceImageSize.Height / 2f;
          x += num1 - (float) ((double) targetImageSize.Width / 2.0);
          y += num2 - (float) ((double) targetImageSize.Height / 2.0);
          break;
      }
      return new RectangleF(x, y, width, height);
    }
  }
}
