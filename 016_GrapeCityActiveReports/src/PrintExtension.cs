using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Win.Internal;
using Page = GrapeCity.ActiveReports.Document.Section.Page;
using SystemPrinting = System.Drawing.Printing;
using WinForms = System.Windows.Forms;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// Prints documents on this machine's default printer: each page of a section document on an
    /// upright sheet of its size (a wide page turned onto it, as a printer prints landscape), its
    /// texts, lines, rectangles and images drawn as the page records them (positions in inches);
    /// the document's PrintProgress and PrintAborted are raised as the job goes.
    /// </summary>
    public static partial class PrintExtension
    {
        public static void Print(SectionDocument document) => Print(document, false);

        private static void Print(SectionDocument document, bool showPrintDialog)
        {
            if (document.Pages.Count == 0)
                return;
            using (var print = new SystemPrinting.PrintDocument())
            using (var relay = new PrintEventRelay((sender, e) => document.OnPrintProgress(e), (sender, e) => document.OnPrintAborted(e)))
            {
                // The document tells its PrintProgress after each printed page and PrintAborted when the job is cancelled.
                var controller = new ProgressPrintController(print.PrintController);
                print.PrintController = controller;
                var index = 0;
                print.QueryPageSettings += (sender, e) => SetUp(e.PageSettings, document.Pages[index], print.PrinterSettings);
                SetUp(print.DefaultPageSettings, document.Pages[0], print.PrinterSettings);
                print.PrintPage += (sender, e) =>
                {
                    // A wide page is turned onto its upright sheet.
                    var page = document.Pages[index];
                    var turned = (page.Width > page.Height) != (e.PageBounds.Width > e.PageBounds.Height);
                    Paint(page, e.Graphics, turned ? e.PageBounds.Width / 100f : 0, true);
                    index++;
                    e.HasMorePages = index < document.Pages.Count;
                };
                if (showPrintDialog)
                {
                    using (var dialog = new WinForms.PrintDialog { Document = print })
                        if (dialog.ShowDialog() != WinForms.DialogResult.OK)
                            return;
                }
                relay.Attach(controller);
                try
                {
                    print.Print();
                }
                finally
                {
                    relay.Detach(controller);
                }
            }
        }

        // The sheet of a page: the printer's paper of the page's size when it has one, else a paper
        // of that size; upright, since a landscape sheet is turned twice here (Mono lays the job out
        // landscape and has CUPS turn it again); no margins.
        private static void SetUp(SystemPrinting.PageSettings settings, Page page, SystemPrinting.PrinterSettings printer)
        {
            var width = (int)Math.Round(Math.Min(page.Width, page.Height) * 100);
            var height = (int)Math.Round(Math.Max(page.Width, page.Height) * 100);
            settings.PaperSize = printer.PaperSizes.Cast<SystemPrinting.PaperSize>().FirstOrDefault(p => Math.Abs(p.Width - width) <= 5 && Math.Abs(p.Height - height) <= 5)
                ?? new SystemPrinting.PaperSize("Custom", width, height);
            settings.Landscape = false;
            settings.Margins = new SystemPrinting.Margins(0, 0, 0, 0);
        }

        // Replays the page's drawing items: settings change the current colors, font, pen and text
        // alignment; each drawing item is drawn with them. Inches are turned into points on a printer
        // (whose graphics under Mono draws in points, whatever resolution it reports) and into the
        // device's pixels elsewhere, and text is drawn line by line from a point: under Mono's GDI+ a printer's
        // graphics draws no text into a rectangle (nor text in inch units), so clips are not applied.
        private static void Paint(Page page, Graphics graphics, float turnOntoSheetOfWidth, bool printer = false)
        {
            graphics.PageUnit = printer ? GraphicsUnit.Point : GraphicsUnit.Pixel;
            var dpiX = printer ? 72f : graphics.DpiX;
            var dpiY = printer ? 72f : graphics.DpiY;
            if (turnOntoSheetOfWidth > 0)
            {
                // A quarter turn clockwise: the page's top edge runs down the sheet's right edge.
                graphics.TranslateTransform(turnOntoSheetOfWidth * dpiX, 0);
                graphics.RotateTransform(90);
            }
            RectangleF Scale(RectangleF r) => new RectangleF(r.X * dpiX, r.Y * dpiY, r.Width * dpiX, r.Height * dpiY);
            var foreColor = Color.Black;
            var backColor = Color.Transparent;
            Document.Drawing.Font font = null;
            float penWidth = 1;
            var penStyle = PenStyles.Solid;
            var alignment = StringAlignment.Near;
            var lineAlignment = StringAlignment.Near;
            foreach (var item in page.CanvasItems)
            {
                switch (item)
                {
                    case ForeColor color:
                        foreColor = color.Color;
                        break;
                    case BackColor color:
                        backColor = color.Color;
                        break;
                    case SelectFont select:
                        font = page.Fonts[select.FontIndex];
                        break;
                    case PenWidth width:
                        penWidth = width.PenThickness;
                        break;
                    case SettingItem setting when setting.Type == CanvasType.PenStyle:
                        penStyle = (PenStyles)(int)setting.Value;
                        break;
                    case SettingItem setting when setting.Type == CanvasType.VerticalTextAlignment:
                        var vertical = (VerticalTextAlignment)(int)setting.Value;
                        lineAlignment = vertical == VerticalTextAlignment.Middle ? StringAlignment.Center : vertical == VerticalTextAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
                        break;
                    case DrawText2 text:
                        using (var drawingFont = font == null ? new System.Drawing.Font("Arial", 10) : new System.Drawing.Font(font.Name, font.SizeInPoints, (System.Drawing.FontStyle)(int)font.Style, GraphicsUnit.Point))
                        using (var brush = new SolidBrush(foreColor))
                            DrawLines(graphics, text.Lines, drawingFont, brush, Scale(text.Bounds), alignment, lineAlignment);
                        break;
                    case ShapeItem shape:
                        DrawShape(graphics, Scale(shape.Bounds), shape.Type, foreColor, backColor, penWidth * dpiX / 144f, penStyle);
                        break;
                    case ResourcedCanvasItem picture when picture.Image != null:
                        using (var stream = new MemoryStream(picture.Image.Data))
                        using (var image = System.Drawing.Image.FromStream(stream))
                            graphics.DrawImage(image, Scale(picture.Bounds));
                        break;
                    default:
                        switch (item.Type)
                        {
                            case CanvasType.TextLeft:
                                alignment = StringAlignment.Near;
                                break;
                            case CanvasType.TextCenter:
                                alignment = StringAlignment.Center;
                                break;
                            case CanvasType.TextRight:
                                alignment = StringAlignment.Far;
                                break;
                        }
                        break;
                }
            }
        }

        private static void DrawLines(Graphics graphics, string[] lines, System.Drawing.Font font, Brush brush, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment)
        {
            var lineHeight = font.GetHeight(graphics);
            var free = bounds.Height - lineHeight * lines.Length;
            var y = bounds.Top + (lineAlignment == StringAlignment.Center ? free / 2 : lineAlignment == StringAlignment.Far ? free : 0);
            foreach (var line in lines)
            {
                var width = graphics.MeasureString(line, font).Width;
                var x = alignment == StringAlignment.Center ? bounds.Left + (bounds.Width - width) / 2 : alignment == StringAlignment.Far ? bounds.Right - width : bounds.Left;
                graphics.DrawString(line, font, brush, new PointF(x, y));
                y += lineHeight;
            }
        }

        // Lines run from the top-left to the bottom-right corner of their bounds (pens of the page
        // are in half points); fills take the back color.
        private static void DrawShape(Graphics graphics, RectangleF bounds, CanvasType type, Color foreColor, Color backColor, float penWidth, PenStyles penStyle)
        {
            var box = RectangleF.FromLTRB(Math.Min(bounds.Left, bounds.Right), Math.Min(bounds.Top, bounds.Bottom), Math.Max(bounds.Left, bounds.Right), Math.Max(bounds.Top, bounds.Bottom));
            if (type == CanvasType.FillRect)
            {
                using (var brush = new SolidBrush(backColor))
                    graphics.FillRectangle(brush, box);
                return;
            }
            if (penStyle == PenStyles.None || penStyle == PenStyles.Transparent)
                return;
            using (var pen = new Pen(foreColor, penWidth))
            {
                pen.DashStyle = penStyle == PenStyles.Dash ? DashStyle.Dash : penStyle == PenStyles.Dot ? DashStyle.Dot
                    : penStyle == PenStyles.DashDot ? DashStyle.DashDot : penStyle == PenStyles.DashDotDot ? DashStyle.DashDotDot : DashStyle.Solid;
                switch (type)
                {
                    case CanvasType.DrawLine:
                    case CanvasType.DrawDoubleLine:
                        graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
                        break;
                    case CanvasType.DrawEllipse:
                    case CanvasType.DrawEllipseDoubleLine:
                        graphics.DrawEllipse(pen, box);
                        break;
                    default:
                        graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                        break;
                }
            }
        }
    }
}
