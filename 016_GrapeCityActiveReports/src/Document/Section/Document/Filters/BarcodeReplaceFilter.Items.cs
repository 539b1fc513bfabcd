using System.Drawing;
using GrapeCity.Documents.Drawing;

namespace GrapeCity.ActiveReports.Document.Section.Document.Filters
{
    public partial class BarcodeReplaceFilter
    {
        /// <summary>
        /// Draws a drawing item of the barcode onto its picture; state and clip items are taken before.
        /// </summary>
        /// <param name="scale">The picture's resolution over 96 dpi.</param>
        /// <param name="resolution">The resolution text is laid out at.</param>
        private void DrawCanvasItem(CanvasItem canvasItem, GcGraphics g, RectangleF barcodeRect, float dpi, float scale, float resolution)
        {
            switch (canvasItem.Type)
            {
                case CanvasType.DrawText:
                    DrawText((DrawText2)canvasItem, g, barcodeRect, dpi, scale, resolution);
                    break;
                case CanvasType.DrawEllipse:
                    DrawEllipse((IBordered)canvasItem, g, barcodeRect, dpi);
                    break;
                case CanvasType.DrawSvg:
                    DrawSvg((SVG)canvasItem, g, barcodeRect, dpi, scale);
                    break;
                case CanvasType.FillRect:
                    FillRect((IBordered)canvasItem, g, barcodeRect, dpi);
                    break;
                case CanvasType.DrawImage:
                    DrawImage((ResourcedCanvasItem)canvasItem, g, barcodeRect, dpi);
                    break;
            }
        }
    }
}
