using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Rendering.GraphicalRenderers;
using GrapeCity.ActiveReports.Rendering.SectionReport;
using GrapeCity.Documents.Imaging;

namespace GrapeCity.ActiveReports.ReportsCore.Tools
{
  /// <summary>
  /// Provides methods to get images from <see cref="DataVisualizerInfo"/>
  /// </summary>
  public static class DataVisualizerInfoExtensions
  {
    /// <summary>
    /// Returns image specified by buffer and other parameters.
    /// </summary>
    /// <param name="buffer">Data visualizer to render</param>
    /// <param name="width">Width of resulting image, in pixels.</param>
    /// <param name="height">Height of resulting image, in pixels.</param>
    /// <param name="dpiX">Horizontal resolution, in dots per inch of resulting image.</param>
    /// <param name="dpiY">Vertical resolution, in dots per inch of resulting image.</param>
    /// <param name="repeatOption">Value to define how background image drawing in a Background Component</param>
    /// <param name="fonts">Fonts factory</param>
    public static ImageInfo GetImage(this DataVisualizerInfo buffer, int width, int height, float dpiX, float dpiY, BackgroundRepeatOption? repeatOption = null, IFontsFactory fonts = null)
    {
      // Non-positive sizes yield an empty ImageInfo instead of throwing.
      if (width <= 0 || height <= 0)
        return new ImageInfo();
      // A missing or non-positive resolution falls back to 96 dpi.
      dpiX = dpiX > 0 ? dpiX : 96;
      dpiY = dpiY > 0 ? dpiY : 96;
      return GetImageWithGcDoc(buffer, width, height, dpiX, dpiY, repeatOption, fonts);
    }

    private static ImageInfo GetImageWithGcDoc(DataVisualizerInfo buffer, int width, int height, float dpiX, float dpiY, BackgroundRepeatOption? repeatOption = null, IFontsFactory fonts = null)
    {
      using (var bitmap = new GcBitmap(width, height,
        false, dpiX, dpiY))
      {
        bitmap.ApplyLicenseKey("YOUR_IMAGING_LICENSE_KEY");
        // The renderer works in 1440 units per inch, so pixels are scaled by dpi: 192 px at 96 dpi
        // gives 2880 units, two inches.
        using (var gcBitmapGraphics = bitmap.CreateGraphics(Color.Transparent))
        using (var manager = new ImageManager(ImageConverterService.InstanceExport))
        using (var canvas = new GraphicsCanvas(gcBitmapGraphics, fonts ?? GlobalFonts.Fonts, new GraphicsCanvas.CanvasSettings { ImageManager = manager }))
          DataVisualizerRenderer.Render(buffer, canvas, new RectangleF(0, 0, width * 1440 / dpiX, height * 1440 / dpiY), null, repeatOption);
        // The stream is not disposed here; the caller receives it inside the ImageInfo, rewound to
        // the start.
        var stream = new MemoryStream();
        bitmap.SaveAsPng(stream);
        stream.Position = 0;
        return new ImageInfo(stream, "image/png");
      }
    }
  }
}
