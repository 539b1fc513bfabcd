/*
 * Renders a barcode control found in a page's canvas item stream into a standalone PNG with a
 * transparent background. FilterCanvasItems returns null unless the enumerator's current item is a
 * barcode control. Otherwise it buffers that item and every following item up to the end of the
 * page, and CreateImage replays the buffer. During replay each item first updates the shared draw
 * state (colors, pen, font, alignment, angle) and the clip stack, and is then drawn. As a result,
 * each drawing step sees the state set by itself and by the items before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Xml.Linq;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using GrapeCity.Documents.Text;

namespace GrapeCity.ActiveReports.Document.Section.Document.Filters
{
    /// <summary>
    /// Replace filter for GcBarcode.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public partial class BarcodeReplaceFilter
    {
        /// <summary>
        /// Applied to each GcBitmap created here before it is used: the output canvas and every
        /// temporary image bitmap.
        /// </summary>
        private const string LicenseKey = "YOUR-IMAGING-LICENSE-KEY";

        private readonly IFilteredPage _page;
        private readonly Core.Document.Drawing.Gc.IDocumentFontsFactory _fonts;
        /// <summary>
        /// Filled lazily by the FontCollection property from whatever font is selected at first
        /// access. It is then kept for the life of the instance, including across StartOfPage
        /// resets.
        /// </summary>
        private FontCollection? _fontCollection;

        private FontCollection? FontCollection
        {
            get
            {
                if (_fontCollection != null)
                    return _fontCollection;
                // Without a fonts factory this stays null, so GetTextFormat falls back to looking
                // the font up by name.
                if (_fonts == null)
                    return _fontCollection;
                _fontCollection = _fonts.GetFonts(_state.Font);
                return _fontCollection;
            }
        }

        /// <summary>
        /// Written by UpdateContext and read by the drawing helpers; a StartOfPage item replaces it
        /// with a fresh default instance.
        /// </summary>
        private DrawState _state = new DrawState();

        /// <summary>
        /// Creates new instance of the class.
        /// </summary>
        /// <param name="page">The filtered page.</param>
        /// <param name="fonts">Font collection of the current context.</param>
        public BarcodeReplaceFilter(IFilteredPage page, Core.Document.Drawing.Gc.IDocumentFontsFactory fonts)
        {
            _page = page;
            _fonts = fonts;
        }

        /// <summary>
        /// Create barcode image and return its data if replacable element is found.
        /// </summary>
        /// <param name="action">Callback function invoked on each iteration.</param>
        public MemoryStream FilterCanvasItems(IEnumerator<CanvasItem> initCanvasItems,
            float dpi,
            Action<CanvasItem> action = null)
        {
            // Stays false until a barcode control is seen. The check below runs on the first item
            // examined, which is the enumerator's Current before any MoveNext. That item must
            // therefore be the barcode, or the method returns null.
            bool creatingReplacement = false;
            IList<CanvasItem> buffer = new List<CanvasItem>();
            do
            {
                var item = initCanvasItems.Current;
                switch (item.Type)
                {
                    case CanvasType.Control:
                        switch (((ControlInfo)item).ControlType)
                        {
                            case ControlType.Barcode:
                                creatingReplacement = true;
                                break;
                        }
                        break;
                }

                if (!creatingReplacement)
                    return null;

                // From the barcode on, every item, including the barcode itself, is kept for
                // replay in CreateImage.
                buffer.Add(item);
                // An EndOfPage item ends buffering, and the buffered items are rendered in one
                // pass into the returned PNG stream.
                if (creatingReplacement && item.Type == CanvasType.EndOfPage)
                {
                    buffer.Add(item);
                    return CreateImage(buffer, dpi);
                }

                // Non-control items are also handed to the callback while buffering, so the caller
                // can follow them; control items are not passed on.
                if (action != null && item.Type != CanvasType.Control)
                    action(item);
            } while (initCanvasItems.MoveNext());

            // Reached when the enumerator runs out before an EndOfPage item arrives.
            return null;
        }

        /// <summary>
        /// Update context according to the canvas item type.
        /// </summary>
        public void UpdateContext(CanvasItem canvasItem)
        {
            // Only items that change drawing state are handled here; all other types leave the
            // state untouched.
            switch (canvasItem.Type)
            {
                case CanvasType.PenWidth:
                    _state.PenWidth = ((PenWidth)canvasItem).PenThickness;
                    break;
                case CanvasType.BackColor:
                    _state.BackColor = ((BackColor)canvasItem).Color;
                    break;
                case CanvasType.ForeColor:
                    _state.ForeColor = ((ForeColor)canvasItem).Color;
                    break;
                case CanvasType.SelectFont:
                    // FontIndex indexes the page's font table. An already cached FontCollection is
                    // not refreshed by a new selection.
                    _state.Font = _page.Fonts[((SelectFont)canvasItem).FontIndex];
                    break;
                case CanvasType.TextLeft:
                    _state.TextAlignment = TextAlignment.Left;
                    break;
                case CanvasType.TextRight:
                    _state.TextAlignment = TextAlignment.Right;
                    break;
                case CanvasType.TextCenter:
                    _state.TextAlignment = TextAlignment.Center;
                    break;
                case CanvasType.TextAngle:
                    // The item angle is divided by -10. For example, 900 becomes -90, which
                    // DrawText normalizes to 270.
                    _state.TextAngle = ((TextAngle)canvasItem).Angle / -10;
                    break;
                case CanvasType.BackStyle:
                    // BackStyle turns background filling off and NewBackGround turns it back on;
                    // FillRect and DrawEllipse skip fills while this is set.
                    _state.BackStyleTransparent = true;
                    break;
                case CanvasType.StartOfPage:
                    _state = new DrawState();
                    break;
                case CanvasType.NewBackGround:
                    _state.BackStyleTransparent = false;
                    break;
            }
        }

        /// <summary>
        /// Replays the buffered items onto a bitmap sized to the barcode and returns the result as
        /// PNG; the caller owns the returned stream.
        /// </summary>
        private MemoryStream CreateImage(IEnumerable<CanvasItem> canvasItems, float dpi)
        {
            // Ratio to 96 DPI, e.g. dpi 192 gives 2.
            float resolution = dpi / 96;
            // The buffer starts with the barcode control, so this gives the barcode's bounds, and
            // every other item is placed relative to them.
            ControlInfo controlInfo = canvasItems.OfType<ControlInfo>().First();

            var barcodeBounds = ToDisplayBounds(controlInfo.Bounds, dpi);

            // The bitmap size is the display bounds times resolution. At dpi 192 a barcode 1 unit
            // wide is 192 display pixels, giving 384 bitmap columns; the int cast drops fractions.
            var bitmap = new GcBitmap((int)(barcodeBounds.Width * resolution), (int)(barcodeBounds.Height * resolution), false, dpi, dpi);
            bitmap.ApplyLicenseKey(LicenseKey);
            using (var g = bitmap.CreateGraphics(Color.Transparent))
            {
                g.Renderer.Aliased = true;
                g.Renderer.InterpolationMode = InterpolationMode.Cubic;
                g.Renderer.SlowAntialiasing = true;
                g.Renderer.ForceAntialiasingForText = true;

                // Holds pushed clip regions so each PopClip item pops and disposes the most
                // recently pushed region.
                var clipStack = new Stack<IClipRegion>();

                foreach (var canvasItem in canvasItems)
                {
                    // State and clip are updated before drawing, so an item is drawn with the
                    // colors, font and clip set by itself and by earlier items.
                    UpdateContext(canvasItem);
                    UpdateClip(canvasItem, g, clipStack, barcodeBounds, dpi);

                    DrawCanvasItem(canvasItem, g, barcodeBounds, dpi, resolution, 96);
                }
            }

            var barcodeImage = new MemoryStream();
            bitmap.SaveAsPng(barcodeImage);
            bitmap.Dispose();
            // Rewound so the caller reads the PNG from the start.
            barcodeImage.Position = 0;
            return barcodeImage;
        }

        /// <summary>
        /// Converts item bounds to pixels and shifts them so the barcode's top-left corner lands at
        /// (0,0). For example, a barcode at display X 100 and an item at X 130 give X 30.
        /// </summary>
        private RectangleF GetDrawRect(RectangleF canvasItemBounds, RectangleF barcodeRect, float dpi)
        {
            var r = ToDisplayBounds(canvasItemBounds, dpi);
            r.Offset(-barcodeRect.X, -barcodeRect.Y);
            return r;
        }

        private TextFormat GetTextFormat(float scale)
        {
            // The first font of the cached collection is preferred. FontName is set only when
            // there is no such font, so the renderer then looks the font up by name.
            var font = FontCollection?.FirstOrDefault();

            // Reads _state.Font without a null check; DrawText returns earlier when no font has
            // been selected.
            return new TextFormat
            {
                FontSize = _state.Font.Size * scale,
                FontSizeInGraphicUnits = false,
                ForeColor = _state.ForeColor,
                FontBold = _state.Font.Bold,
                FontItalic = _state.Font.Italic,
                Strikethrough = _state.Font.Strikeout,
                Underline = _state.Font.Underline,
                Font = font,
                FontName = font == null
                    ? _state.Font.Name
                    : null,
            };
        }

        private GrapeCity.Documents.Text.TextAlignment GetTextAlignment()
        {
            // Center maps to Center, Right maps to Trailing, and Left or any other value maps to
            // Leading.
            return _state.TextAlignment switch
            {
                TextAlignment.Center => GrapeCity.Documents.Text.TextAlignment.Center,
                TextAlignment.Right => GrapeCity.Documents.Text.TextAlignment.Trailing,
                _ => GrapeCity.Documents.Text.TextAlignment.Leading,
            };
        }

        private TextLayout GetTextLayout(RectangleF textRect, int textAngle, float resolution)
        {
            // At 90 and 270 degrees the text runs along the rect's height, so the layout's width
            // and height limits are swapped.
            bool swapWidthHeight = textAngle switch
            {
                90 => true,
                180 => false,
                270 => true,
                _ => false
            };

            return new TextLayout(resolution)
            {
                FontCollection = FontCollection,
                ParagraphAlignment = ParagraphAlignment.Center,
                TextAlignment = GetTextAlignment(),
                WrapMode = GrapeCity.Documents.Text.WrapMode.WordWrap,
                MaxWidth = swapWidthHeight ? textRect.Height : textRect.Width,
                MaxHeight = swapWidthHeight ? textRect.Width : textRect.Height,
                MaxLastLineOverflowFactor = 1,
                EllipsisCharCode = 0,
                FontFallbackScope = _fonts?.Scope ?? default(FontFallbackScope),
            };
        }

        /// <summary>
        /// Picks the rect corner where the rotated layout's origin must sit: bottom-left for 90,
        /// bottom-right for 180, top-right for 270, and top-left otherwise.
        /// </summary>
        private static PointF GetLocation(RectangleF textRect, int textAngle) => textAngle switch
        {
            90 => new PointF(textRect.Location.X, textRect.Location.Y + textRect.Height),
            180 => textRect.Location + textRect.Size,
            270 => new PointF(textRect.Location.X + textRect.Width, textRect.Location.Y),
            _ => textRect.Location
        };

        private void DrawText(
            DrawText2 drawText2,
            GcGraphics g,
            RectangleF barcodeRect,
            float dpi,
            float scale,
            float resolution)
        {
            // Text is skipped until a SelectFont item has set a font.
            if (_state.Font == null)
                return;

            var textRect = GetDrawRect(drawText2.Bounds, barcodeRect, dpi);
            // Normalizes any angle into 0..359. For example, -90 gives (-90 % 360 + 360) % 360 =
            // 270. Only 90, 180 and 270 get swapped limits and a moved origin.
            int rotateCount = (_state.TextAngle % 360 + 360) % 360;

            var textFormat = GetTextFormat(scale);

            var textLayout = GetTextLayout(textRect, rotateCount, resolution);
            textLayout.Append(drawText2.Text, textFormat);
            textLayout.PerformLayout(false);

            // The current transform is saved and restored after drawing so the rotation does not
            // carry over to later items.
            var transform = g.Transform;
            PointF textLocation = GetLocation(textRect, rotateCount);

            // Rotates by the negated normalized angle in radians and moves the origin to the
            // corner from GetLocation, so the layout can be drawn at (0,0).
            g.Transform *= Matrix3x2.CreateRotation(-(float)(rotateCount * Math.PI / 180))
                * Matrix3x2.CreateTranslation(textLocation.X, textLocation.Y);

            g.DrawTextLayout(textLayout, PointF.Empty);

            g.Transform = transform;
        }

        private void DrawEllipse(IBordered borderedCanvasItem, GcGraphics g, RectangleF barcodeRect, float dpi)
        {
            var rect = GetDrawRect(borderedCanvasItem.Bounds, barcodeRect, dpi);

            // The fill needs a back color with nonzero alpha and background filling left on; the
            // outline needs a fore color with nonzero alpha.
            if (_state.BackColor.A != Color.Transparent.A && !_state.BackStyleTransparent)
                g.FillEllipse(rect, _state.BackColor);

            if (_state.ForeColor.A != Color.Transparent.A)
                g.DrawEllipse(rect, _state.ForeColor, _state.PenWidth * dpi / 144);
        }

        private void DrawSvg(SVG svg, GcGraphics g, RectangleF barcodeRect, float dpi, float scale)
        {
            // Handles only the first polygon directly under the root, either without a namespace
            // or in the SVG namespace. It is filled with its fill color, and the method returns
            // silently if the polygon or either attribute is missing.
            var svgBounds = GetDrawRect(svg.Bounds, barcodeRect, dpi);
            var xDocument = XDocument.Load(new StringReader(svg.SvgData));
            XElement polygonElem = xDocument.Root?.Element("polygon") ?? xDocument.Root?.Element(XName.Get("polygon", "http://www.w3.org/2000/svg"));
            if (polygonElem == null)
                return;

            var pointsAttribute = polygonElem.Attribute("points");
            var fillAttribute = polygonElem.Attribute("fill");
            if (pointsAttribute == null || fillAttribute == null)
                return;

            // Points are space-separated "x,y" pairs parsed with the invariant culture, then
            // scaled and offset by the draw rect. For example, "2,3" with scale 2 and the rect at
            // (10,0) gives (14,6).
            var points = pointsAttribute.Value.Split(' ')
                .Select(xy =>
                {
                    var point = xy.Split(',');
                    return new PointF(svgBounds.X + float.Parse(point[0], System.Globalization.CultureInfo.InvariantCulture) * scale,
                        svgBounds.Y + float.Parse(point[1], System.Globalization.CultureInfo.InvariantCulture) * scale);
                })
                .ToArray();

            g.FillPolygon(points, fillAttribute.Value.ToColor());
        }

        private void FillRect(IBordered borderedCanvasItem, GcGraphics g, RectangleF barcodeRect, float dpi)
        {
            var rect = GetDrawRect(borderedCanvasItem.Bounds, barcodeRect, dpi);
            // Nothing is drawn when the back color has zero alpha or background filling was turned
            // off.
            if (_state.BackColor.A == Color.Transparent.A || _state.BackStyleTransparent)
                return;

            g.FillRectangle(rect, _state.BackColor);
        }

        private void DrawImage(ResourcedCanvasItem imageItem, GcGraphics g, RectangleF barcodeRect, float dpi)
        {
            var drawRect = GetDrawRect(imageItem.Bounds, barcodeRect, dpi);
            // Image data is requested as PNG, and items that yield no stream are skipped.
            var image = imageItem.ConvertImageData(new[] { Drawing.Imaging.ImageFormat.Png }, false);
            if (image.MemoryStream == null)
                return;

            // The temporary bitmap is disposed when the method ends, after drawing; ScaleImage
            // fits it into the draw rect.
            using var img = new GcBitmap();
            img.ApplyLicenseKey(LicenseKey);
            img.Load(image.MemoryStream);
            g.DrawImage(img, drawRect, null, ImageAlign.ScaleImage);
        }

        /// <summary>
        /// Multiplies every coordinate by dpi, e.g. X 1.5 at dpi 96 becomes 144.
        /// </summary>
        private static RectangleF ToDisplayBounds(RectangleF bounds, float dpi)
        {
            return new RectangleF(
                bounds.X * dpi,
                bounds.Y * dpi,
                bounds.Width * dpi,
                bounds.Height * dpi);
        }

        /// <summary>
        /// Mirrors clip items onto the graphics. IntersectClip pushes a region for the item's
        /// rectangle in bitmap coordinates, and PopClip pops and disposes the latest one.
        /// </summary>
        private static void UpdateClip(CanvasItem canvasItem, GcBitmapGraphics g, Stack<IClipRegion> clipStack, RectangleF barcodeRect, float dpi)
        {
            switch (canvasItem.Type)
            {
                case CanvasType.PopClip:
                    var popped = clipStack.Pop();
                    g.PopClip(popped);
                    popped.Dispose();
                    return;
                case CanvasType.IntersectClip:
                    var r = ToDisplayBounds(((IntersectClip)canvasItem).Rectangle, dpi);
                    r.Offset(-barcodeRect.X, -barcodeRect.Y);
                    var aboutToPush = g.CreateClipRegion(r);
                    g.PushClip(aboutToPush);
                    clipStack.Push(aboutToPush);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Defaults are a black fore color, a transparent back color, zero angle, left alignment,
        /// no font and background filling on.
        /// </summary>
        private class DrawState
        {
            public short PenWidth;
            public Color ForeColor = Color.Black;
            public Color BackColor = Color.Transparent;
            /// <summary>
            /// Degrees, already divided by -10 in UpdateContext.
            /// </summary>
            public int TextAngle = 0;
            public TextAlignment TextAlignment = TextAlignment.Left;
            public Drawing.Font? Font = null;
            public bool BackStyleTransparent = false;
        }
    }
}
