/*
 * Draws an image report item onto a page. The image bytes come from a data visualizer, an image
 * locator service, or an in-memory byte array, and the decoded image is cached under a hash of its
 * bytes. RenderContents then places and scales the image by its sizing mode and alignment, adds a
 * hyperlink when the item's action is one, and draws the border last. When the item is not an
 * image or no image data is found, only the border is drawn. In clip mode the page clip is saved
 * before drawing and restored after it.
 */
using System;
using System.IO;
using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Core;
using GrapeCity.ActiveReports.Rendering.GraphicalRenderers;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.ReportsCore.Tools;
using DC = GrapeCity.ActiveReports.Document;
using DD = GrapeCity.ActiveReports.Document.Drawing;
using DS = GrapeCity.ActiveReports.Document.Section;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal class ImageRenderer : ControlRendererBase
  {
    public override DS.ControlType GetControlType()
    {
      return DS.ControlType.Image;
    }

    public override void RenderContents(RenderContext context, ILayoutArea area, DC.Section.Page page, RectangleF bounds)
    {
      // Items that are not IImage get no picture, only their border.
      var image = area.ReportItem as IImage;
      if (image == null)
      {
        RenderBorder(context, area, page, bounds);
        return;
      }

      // Identical image bytes resolve to the same cached image, so a repeated picture is decoded
      // once per cache.
      DD.Image drawImage = GetDrawImageCopy(area, image, context.RenderersFactory.GetRenderer<IImageRenderer>(area.ReportItem), context.ImagesCache);
      if (drawImage == null)
      {
        RenderBorder(context, area, page, bounds);
        return;
      }

      var style = area.GetStyle();
      var action = area.GetAction();

      // draw the image
      var boundsClient = bounds;
      // Padding shrinks only the placement box; the border below still uses the unpadded bounds.
      RenderHelpers.ApplyPadding(style, ref boundsClient);
      float x = boundsClient.Left;
      float y = boundsClient.Top;

      const float DefaultResolution = 96;
      // A resolution of 0 falls back to 96 dpi so the division below never divides by zero.
      float xres = (drawImage.HorizontalResolution == 0) ? DefaultResolution : drawImage.HorizontalResolution;
      float yres = (drawImage.VerticalResolution == 0) ? DefaultResolution : drawImage.VerticalResolution;

      // Pixels divided by dots per inch give the natural size in inches, e.g. 192 px at 96 dpi is
      // 2, and this size is used directly against the bounds.
      float picWidth = drawImage.Width / xres;
      float picHeight = drawImage.Height / yres;

      bool doClip = false;
      switch (image.Sizing)
      {
        // Clip keeps the natural size and only aligns it; e.g. Left 1, Right 5 and width 2 centred
        // gives x = (1 + 5 - 2) / 2 = 2. Any overflow is hidden by the clip, and the saved clip is
        // restored after drawing.
        case ImageSizing.Clip:
          switch (image.HorizontalAlignment)
          {
            case "Center":
              x = (boundsClient.Left + boundsClient.Right - picWidth) / 2;
              break;
            case "Right":
              x = boundsClient.Right - picWidth;
              break;
          }
          switch (image.VerticalAlignment)
          {
            case "Middle":
              y = (boundsClient.Top + boundsClient.Bottom - picHeight) / 2;
              break;
            case "Bottom":
              y = boundsClient.Bottom - picHeight;
              break;
          }
          page.SaveClip();
          page.IntersectClip(boundsClient.Left, boundsClient.Top, boundsClient.Width, boundsClient.Height);
          doClip = true;
          break;
        case ImageSizing.FitProportional:
          // The smaller scale factor keeps the aspect ratio; e.g. a 4 x 2 box and a 2 x 2 picture
          // give ratios 2 and 1, so the picture stays 2 x 2 and centring adds (4 - 2) / 2 = 1 to
          // x.
          float ratio = Math.Min(boundsClient.Width / picWidth, boundsClient.Height / picHeight);
          picWidth *= ratio;
          picHeight *= ratio;
          // and align if needed
          switch (image.HorizontalAlignment)
          {
            case "Center":
              x += (boundsClient.Width - picWidth) / 2;
              break;
            case "Right":
              x += boundsClient.Width - picWidth;
              break;
          }
          switch (image.VerticalAlignment)
          {
            case "Middle":
              y += (boundsClient.Height - picHeight) / 2;
              break;
            case "Bottom":
              y += (boundsClient.Height - picHeight);
              break;
          }
          break;
        // Fit stretches the picture to fill the box and ignores alignment. Any other sizing value
        // draws at natural size from the top-left of the padded box.
        case ImageSizing.Fit:
          picWidth = boundsClient.Width;
          picHeight = boundsClient.Height;
          break;
      }

      // Only a Hyperlink action attaches a link to the drawn image.
      if (action != null && action.ActionType == ActionType.Hyperlink)
      {
        page.DrawImage(drawImage, x, y, picWidth, picHeight, action.HyperLink);
      }
      else
      {
        page.DrawImage(drawImage, x, y, picWidth, picHeight);
      }

      if (doClip)
      {
        page.RestoreClip();
      }

      // The border is drawn after the image, so it sits on top of the picture.
      RenderBorder(context, area, page, bounds);
    }

    /// <summary>
    /// A data visualizer is tried first, then the locator service, then a MemoryImage's raw bytes.
    /// The MIME type stays empty unless the locator supplies one.
    /// </summary>
    static DD.Image GetDrawImageCopy(ILayoutArea area, IImage image, IImageRenderer renderer, ConditionalWeakTable<string, DD.Image> imagesCache)
    {
      var imagesLocator = ((IServiceProvider)area.ReportItem).GetService(typeof(IImageLocatorService)) as IImageLocatorService;
      var width = area.Width;
      var height = area.Height;
      Stream sourceImage = null;
      var mimeType = string.Empty;
      if (image.Value is DataVisualizerInfo)
      {
        sourceImage = GetDataVisualizerImage(image, width, height);
      }
      else if (imagesLocator != null)
      {
        var imageData = imagesLocator.GetImageData(image, true);
        if (imageData != null && imageData.Stream != null)
        {
          sourceImage = imageData.Stream;
          mimeType = imageData.MimeType;
        }
      }

      if (sourceImage == null)
      {
        var memoryImage = image as MemoryImage;
        if (memoryImage != null)
        {
          // A MemoryImage whose value is not a byte array yields null at once.
          var data = memoryImage.Value as byte[];
          if (data == null)
            return null;
          sourceImage = new MemoryStream(data);
        }
      }

      if (sourceImage != null)
      {
        // The stream is rewound before hashing and again after it, so the decoder also reads from
        // the start.
        sourceImage.Position = 0;
        var hashKey = HashCalculator.ComputeSimpleStringHash(sourceImage);
        sourceImage.Position = 0;
        // Holding the lock across lookup and insert means concurrent renders of the same bytes
        // decode and add the image once.
        lock (imagesCache)
        {
          if (imagesCache.TryGetValue(hashKey, out var img))
          {
            return img;
          }
          else
          {
            img = GetImageForArea(area, new ImageInfo(sourceImage, mimeType), renderer, true);
            imagesCache.Add(hashKey, img);
            return img;
          }
        }
      }
      return null;
    }

    private static Stream GetDataVisualizerImage(IImage image, float width, float height)
    {
      // Twips are converted to pixels at 96 dpi, e.g. 2880 twips gives 2880 * 96 / 1440 = 192 px.
      // A zero declared size falls back to the area's size.
      const float DefaultResolution = 96;
      const float TwipsPerInch = 1440;
      var horzResolution = DefaultResolution;
      var vertResolution = DefaultResolution;
      var dataVisualizerInfo = image.Value as DataVisualizerInfo;

      var imageWidth = image.Width.ToTwips();
      imageWidth = imageWidth == 0 ? width : imageWidth;
      var imageHeight = image.Height.ToTwips();
      imageHeight = imageHeight == 0 ? height : imageHeight;

      return dataVisualizerInfo.GetImage(
        (int)(imageWidth * horzResolution / TwipsPerInch), (int)(imageHeight * vertResolution / TwipsPerInch),
        horzResolution, vertResolution).Stream;
    }
  }
}
