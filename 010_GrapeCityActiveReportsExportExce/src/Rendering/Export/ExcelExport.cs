/*
 * Lays a report out with its own layout engine and writes the text boxes of the resulting pages
 * into a workbook. Export checks the sheet name and builds the layout under progress and
 * cancellation. AddPage and AddTexts then gather each page's text boxes as PlacedText records with
 * absolute twip positions. FillSheet turns those positions into a grid, with every distinct
 * rounded box edge a row or column boundary, and writes each box at its top-left cell, merged to
 * its far edges. The saved workbook goes through the injected encrypt delegate when an xlsx
 * carries a password.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Export.Excel;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Cells;
using GrapeCity.SpreadBuilder.Style;
using PaperSizes = GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionPageSettings.PaperSizes;
using SheetMode = GrapeCity.ActiveReports.Export.Excel.Page.SheetMode;

namespace GrapeCity.ActiveReports.Rendering.Export
{
    /// <summary>
    /// Turns a laid-out report into a workbook: every text box of the layout becomes a cell at
    /// its row and column, merged over the rows and columns it spans, in the text box's font,
    /// colours, alignment and borders. The rows and columns are cut at the edges of the text
    /// boxes, and take the heights and widths between those edges.
    /// </summary>
    public sealed class ExcelExport
    {
        /// <summary>
        /// Passed to every SheetNameValidationException as the name of the setting that was
        /// refused.
        /// </summary>
        private const string SheetNameProperty = "SheetName";
        /// <summary>
        /// With one sheet per page the page number counts toward this limit: a 30-character base
        /// name passes alone and as "…1", but fails at page 10 with 32 characters.
        /// </summary>
        private const int MaxSheetNameLength = 31;
        /// <summary>
        /// Layout positions are in twips; dividing by this gives the inches that column widths and
        /// page margins are set in.
        /// </summary>
        private const float TwipsPerInch = 1440f;
        // Excel's tallest row, 409 points, in twips.
        private const int MaxRowHeight = 8180;

        private readonly ITextMetricsProvider _metricsProvider;
        /// <summary>
        /// Used only for xlsx output with a non-empty password.
        /// </summary>
        private readonly Action<Stream, Stream, string> _encrypt;

        /// <param name="metricsProvider">Measures text while the report is laid out.</param>
        /// <param name="renderersFactory">The renderers of the report items; the cells take text and its style only, so none is asked for.</param>
        /// <param name="encrypt">Writes an xlsx package (first stream) encrypted with a password to the output (second stream).</param>
        public ExcelExport(ITextMetricsProvider metricsProvider, RenderersFactory renderersFactory, Action<Stream, Stream, string> encrypt)
        {
            _metricsProvider = metricsProvider;
            _encrypt = encrypt;
        }

        public void Export(IReport report, Stream stream, CancellationToken cancel, IProgress<ProgressInfo> progress, ExcelExportSettings settings)
        {
            // Only the base name is checked here, before any layout work; with one sheet per page
            // each numbered name is checked again below.
            ValidateSheetName(settings.SheetName);
            var factory = report.GetService(typeof(ILayoutEngineFactory)) as ILayoutEngineFactory
                ?? throw new InvalidOperationException("The report gives no layout engine.");
            // Document layout paginates the tree and keeps every page's header, footer and page
            // break; Worksheet layout does neither.
            var paginated = settings.LayoutMode == LayoutMode.Document;
            var device = new TargetDevice(TargetDeviceKind.Export, InteractivityType.Static, null, paginated, settings.RightToLeft);
            // The callback reports how many pages are laid out so far and returns false to stop
            // the engine once cancellation is requested.
            var tree = factory.GetLayoutEngine().BuildLayout(new LayoutInfo(report, device, _metricsProvider, state =>
            {
                progress?.Report(new ProgressInfo(state.LayoutTree.PageCount));
                return !cancel.IsCancellationRequested;
            }));
            // Layout may have stopped early on cancellation; this throws
            // OperationCanceledException before anything is written.
            cancel.ThrowIfCancellationRequested();

            // Xls gives the binary format; any other value gives xlsx, with the Strict standard
            // only for StrictXlsx.
            var xls = settings.OutputFormat == ExcelOutputFormat.Xls;
            var workbook = new Workbook
            {
                FileFormat = xls ? FileFormat.Xls97Plus : FileFormat.Xlsx,
                OpenXmlStandard = settings.OutputFormat == ExcelOutputFormat.StrictXlsx ? OpenXmlStandard.Iso29500Strict : OpenXmlStandard.Iso29500Transitional,
                UseCompression = settings.UseCompression,
                UseDefaultPalette = settings.UseDefaultPalette,
                Author = settings.Author,
            };
            // The read password is set neither here nor on the workbook yet: it goes either to the
            // workbook (xls) or to the encryption step at the end.
            workbook.Security.WritePassword = settings.Security.WritePassword;
            workbook.Security.ProtectedBy = settings.Security.ProtectedBy;
            workbook.Security.ReadOnlyRecommended = settings.Security.ReadOnlyRecommended;

            // All pages are read up front so both branches can index them and tell which one is
            // last.
            var pages = Enumerable.Range(0, tree.PageCount).Select(i => tree[i]).ToList();
            if (settings.SheetMode == SheetMode.OneSheetPerPage)
            {
                for (var i = 0; i < pages.Count; i++)
                {
                    cancel.ThrowIfCancellationRequested();
                    // Sheets are numbered from 1, so with SheetName "Sheet" the pages become
                    // "Sheet1", "Sheet2" and so on.
                    var name = settings.SheetName + (i + 1);
                    ValidateSheetName(name);
                    var boxes = new List<PlacedText>();
                    // Every page starts at the top of its own sheet with its header and footer,
                    // whatever the layout mode, and its sheet gets no page breaks.
                    AddPage(pages[i], 0, true, true, boxes);
                    FillSheet(workbook.Sheets.Add(name), boxes, new float[0], pages[i], settings);
                }
            }
            else
            {
                // SingleSheet and AllPages both stack every page on one sheet.
                var boxes = new List<PlacedText>();
                var pageTops = new List<float>();
                float top = 0;
                for (var i = 0; i < pages.Count; i++)
                {
                    cancel.ThrowIfCancellationRequested();
                    // Records where each page starts; the first top, 0, is dropped later so no
                    // break falls before the first row.
                    pageTops.Add(top);
                    // Paginated, every page keeps its header and footer; otherwise only the first
                    // keeps its header and only the last its footer. Example, unpaginated, three
                    // pages with header 500, body 3000, footer 400: tops 0, 3500, 6500, and the
                    // last ends at 9900.
                    top = AddPage(pages[i], top, paginated || i == 0, paginated || i == pages.Count - 1, boxes);
                }
                // Only paginated output breaks between pages.
                FillSheet(workbook.Sheets.Add(settings.SheetName), boxes, paginated ? pageTops.Skip(1).ToArray() : new float[0], pages.FirstOrDefault(), settings);
            }
            // Reached only with one sheet per page and a report of no pages, so the saved workbook
            // still has a sheet.
            if (workbook.Sheets.Count == 0)
                workbook.Sheets.Add(settings.SheetName);

            // Xls and an empty or null password save directly, xls with its own password
            // protection; an xlsx with a password is saved to memory first and that package is
            // handed to the encrypt delegate.
            var password = settings.Security.Password;
            if (xls || string.IsNullOrEmpty(password))
            {
                workbook.Security.Password = password;
                workbook.Save(stream);
            }
            else
            {
                var package = new MemoryStream();
                workbook.Save(package);
                _encrypt(package, stream, password);
            }
        }

        /// <summary>
        /// The checks run in order (empty, forbidden characters, longer than 31, leading
        /// apostrophe), and the first that fails decides the error code.
        /// </summary>
        private static void ValidateSheetName(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new SheetNameValidationException(ErrorCodes.Empty, SheetNameProperty);
            if (name.IndexOfAny(DDSheet.NAME_INVALID_CHAR_ARRAY) >= 0)
                throw new SheetNameValidationException(ErrorCodes.ForbiddenSheetNameCharacters, SheetNameProperty);
            if (name.Length > MaxSheetNameLength)
                throw new SheetNameValidationException(ErrorCodes.LongSheetName, SheetNameProperty);
            // Indexing is safe because an empty name has already thrown.
            if (name[0] == '\'')
                throw new SheetNameValidationException(ErrorCodes.SheetNameStartsWithQuote, SheetNameProperty);
        }

        /// <summary>
        /// Adds the text boxes of the page's header, body and footer, stacked from <paramref name="top"/>,
        /// and returns where the next page starts.
        /// </summary>
        private static float AddPage(ILayoutPage page, float top, bool withHeader, bool withFooter, List<PlacedText> boxes)
        {
            // The order stays header, body, footer; a left-out header or footer, or a band the
            // page lacks, is null and adds no height.
            foreach (var band in new[] { withHeader ? page.Header : null, page.BodyArea, withFooter ? page.Footer : null })
            {
                if (band == null)
                    continue;
                // Bands start at the left edge; each band is offset by the height of the bands and
                // pages above it.
                AddTexts(band, 0, top, boxes);
                top += band.Height;
            }
            return top;
        }

        /// <summary>
        /// Walks the area tree depth first, adding each child's offset to its parent's. A text box
        /// is taken whole, with no visit to its children; any other item counts only through the
        /// text boxes inside it. Example: a box at (100, 50) in a rectangle at (1000, 2000) in a
        /// band at top 500 lands at (1100, 2550).
        /// </summary>
        private static void AddTexts(ILayoutArea area, float left, float top, List<PlacedText> boxes)
        {
            foreach (var child in area.Children)
            {
                if (child.ReportItem is ITextBox textBox)
                    boxes.Add(new PlacedText(textBox.ContentValue, textBox.Style, left + child.Left, top + child.Top, child.Width, child.Height));
                else
                    AddTexts(child, left + child.Left, top + child.Top, boxes);
            }
        }

        private static void FillSheet(DDSheet sheet, List<PlacedText> boxes, float[] pageBreaks, ILayoutPage firstPage, ExcelExportSettings settings)
        {
            // Columns are cut at every left and right box edge, and rows at every top and bottom
            // edge plus each page break, so a break always falls on a row boundary.
            var columns = Edges(boxes.SelectMany(b => new[] { b.Left, b.Left + b.Width }));
            var rows = Edges(boxes.SelectMany(b => new[] { b.Top, b.Top + b.Height }).Concat(pageBreaks));
            foreach (var box in boxes)
            {
                // The same rounding in Edges and Index lets each box edge match a cut point.
                // Example: row edges [0, 300, 500, 800] and a box at top 300, height 500 give row
                // 1 and lastRow 3 − 1 = 2.
                int row = Index(rows, box.Top), column = Index(columns, box.Left);
                int lastRow = Index(rows, box.Top + box.Height) - 1, lastColumn = Index(columns, box.Left + box.Width) - 1;
                // Empty text leaves the value unset, but the style and merge are still applied.
                if (!string.IsNullOrEmpty(box.Text))
                    sheet.Cell(row, column).Value = box.Text;
                if (box.Style != null)
                    SetStyle(sheet.Cell(row, column), box.Style);
                // Only a box spanning more than one row or column is merged, and the counts passed
                // are the rows and columns beyond the first, so the example above passes 1.
                if (lastRow > row || lastColumn > column)
                    sheet.MergeCells((ushort)row, (ushort)column, (ushort)Math.Max(0, lastRow - row), (ushort)Math.Max(0, lastColumn - column));
            }
            // Widths are the gaps between cut points in inches: edges 0 and 2880 give a 2-inch
            // first column.
            for (var i = 0; i + 1 < columns.Length; i++)
                sheet.SetColumnWidth((short)i, (columns[i + 1] - columns[i]) / TwipsPerInch);
            // Heights stay in twips, rounded and capped, so a 10000-twip gap becomes 8180.
            for (var i = 0; i + 1 < rows.Length; i++)
                sheet.SetRowHeight(i, (short)Math.Min(MaxRowHeight, Math.Round(rows[i + 1] - rows[i])));
            // Each break goes at the row that starts at that page's top and spans all columns.
            foreach (var pageTop in pageBreaks)
                sheet.AddHorizontalPageBreak((ushort)Index(rows, pageTop), 0, (ushort)Math.Max(0, columns.Length - 1));

            sheet.PageSetup.Orientation = settings.PageSettings.Orientation;
            // Default leaves Excel's own paper; A3 and A4 pass their codes, 8 and 9.
            if (settings.PageSettings.PaperSize != PaperSizes.Default)
                sheet.PageSetup.PaperSize = (short)settings.PageSettings.PaperSize;
            // Margins come from the first page only, and only when it is a print page; twips
            // become inches.
            if (settings.PageSettings.IncludeMargins && firstPage is ILayoutPrintPage printPage)
            {
                sheet.PageSetup.LeftMargin = printPage.PaperLeftMargin / TwipsPerInch;
                sheet.PageSetup.TopMargin = printPage.PaperTopMargin / TwipsPerInch;
                sheet.PageSetup.RightMargin = printPage.PaperRightMargin / TwipsPerInch;
                sheet.PageSetup.BottomMargin = printPage.PaperBottomMargin / TwipsPerInch;
            }
            if (settings.RightToLeft)
            {
                var window = sheet.Window2;
                window.options |= Window2Flags.RightToLeft;
                sheet.Window2 = window;
            }
        }

        /// <summary>
        /// Gives the cell what the text box's style sets: font, text and background colour, alignment and borders.
        /// </summary>
        private static void SetStyle(DDCell cell, IStyle style)
        {
            if (!string.IsNullOrEmpty(style.FontFamily))
                cell.FontName = style.FontFamily;
            if (!style.FontSize.IsEmpty)
                cell.FontSize = style.FontSize.ToPoints();
            // Bold when the weight contains "bold" in any case (Bold, SemiBold, ExtraBold), is
            // exactly "Heavy", or is a number of 600 or more; "500" or "Medium" stay normal.
            var weight = style.FontWeight ?? string.Empty;
            if (weight.IndexOf("bold", StringComparison.OrdinalIgnoreCase) >= 0 || weight == "Heavy" || (int.TryParse(weight, out var number) && number >= 600))
                cell.FontBold = true;
            if (string.Equals(style.FontStyle, "Italic", StringComparison.OrdinalIgnoreCase))
                cell.FontItalic = true;
            if (string.Equals(style.TextDecoration, "Underline", StringComparison.OrdinalIgnoreCase))
                cell.FontUnderlineStyle = FontUnderlineStyles.Single;
            if (string.Equals(style.TextDecoration, "LineThrough", StringComparison.OrdinalIgnoreCase))
                cell.FontStrikeOut = true;
            // Color.Empty is the fallback given to ToColor, and an empty result leaves the text
            // colour unset.
            var color = style.Color.ToColor(Color.Empty);
            if (!color.IsEmpty)
                cell.ForeColor = color;
            var backColor = style.BackgroundColor.ToColor(Color.Transparent);
            // Only a background with some opacity fills the cell; a transparent one, which is also
            // the fallback, leaves no fill.
            if (backColor.A != 0)
                cell.FillColor = backColor;
            // Parsed by member name, ignoring case; a value HorzAlignments has no member for
            // leaves the alignment unset.
            if (Enum.TryParse(style.TextAlign, true, out HorzAlignments alignment))
                cell.Alignment = alignment;
            // Excel puts text at the bottom when no alignment is given; a report puts it at the top.
            cell.VertAlignment = Enum.TryParse(style.VerticalAlign, true, out VertAlignments vertical) ? vertical : VertAlignments.Top;
            // Each side takes its own style and colour, or the default ones where it has none.
            SetBorder(style.LeftBorderStyle ?? style.DefaultBorderStyle, style.LeftBorderColor ?? style.DefaultBorderColor, s => cell.BorderLeftStyle = s, c => cell.BorderLeftColor = c);
            SetBorder(style.TopBorderStyle ?? style.DefaultBorderStyle, style.TopBorderColor ?? style.DefaultBorderColor, s => cell.BorderTopStyle = s, c => cell.BorderTopColor = c);
            SetBorder(style.RightBorderStyle ?? style.DefaultBorderStyle, style.RightBorderColor ?? style.DefaultBorderColor, s => cell.BorderRightStyle = s, c => cell.BorderRightColor = c);
            SetBorder(style.BottomBorderStyle ?? style.DefaultBorderStyle, style.BottomBorderColor ?? style.DefaultBorderColor, s => cell.BorderBottomStyle = s, c => cell.BorderBottomColor = c);
        }

        /// <summary>
        /// A border the style draws: a line Excel has by the same name (Dashed, Dotted, Double, DashDot) keeps it, any other
        /// line is thin; "None" or none draws no line.
        /// </summary>
        private static void SetBorder(string borderStyle, string color, Action<BorderLineStyle> setStyle, Action<Color> setColor)
        {
            if (string.IsNullOrEmpty(borderStyle) || string.Equals(borderStyle, "None", StringComparison.OrdinalIgnoreCase))
                return;
            setStyle(Enum.TryParse(borderStyle, true, out BorderLineStyle line) && line != BorderLineStyle.None ? line : BorderLineStyle.Thin);
            // Black is the fallback colour given to ToColor.
            setColor(color.ToColor(Color.Black));
        }

        /// <summary>
        /// The sorted distinct edges, whole twips apart at least, so that rounding leaves no hairline rows.
        /// </summary>
        private static float[] Edges(IEnumerable<float> positions) =>
            positions.Select(p => (float)Math.Round(p)).Distinct().OrderBy(p => p).ToArray();

        /// <summary>
        /// Returns -1 for a position that is not a cut point; FillSheet passes only positions the
        /// edges were built from.
        /// </summary>
        private static int Index(float[] edges, float position) => Array.IndexOf(edges, (float)Math.Round(position));

        /// <summary>
        /// A text box's content and style, with its position and size in twips from the top-left of
        /// the stacked pages.
        /// </summary>
        private sealed class PlacedText
        {
            public PlacedText(string text, IStyle style, float left, float top, float width, float height)
            {
                Text = text;
                Style = style;
                Left = left;
                Top = top;
                Width = width;
                Height = height;
            }

            public string Text { get; }
            public IStyle Style { get; }
            public float Left { get; }
            public float Top { get; }
            public float Width { get; }
            public float Height { get; }
        }
    }
}
