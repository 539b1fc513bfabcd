/*
 * Export builds a PDFsharp document and sets its version, compression, information, viewer options
 * and print presets. It gives each page a PDF page of the same size and has a PageWriter replay
 * the page's canvas items on it, then draws the watermark over them. Once every page exists,
 * bookmarks become outlines, attachments are embedded, and encryption and the signature are set up
 * before the document is saved to the stream. PageWriter keeps the colors, font, pen, alignment,
 * angle and clips that the items set, so each drawing item uses the state left by the items before
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Export.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using DisplayMode = GrapeCity.ActiveReports.Export.Pdf.Section.DisplayMode;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;
using ImageFormat = GrapeCity.ActiveReports.Document.Drawing.Imaging.ImageFormat;

namespace GrapeCity.ActiveReports.Core.Export.Pdf.Section
{
	/// <summary>
	/// Writes the pages of a section document as a PDF file. The file format is PDFsharp's work: this class draws
	/// each page's canvas items (text, lines, rectangles, ellipses, images, clips) at their positions, adds the
	/// bookmarks as outlines, the document information, the viewer options, the watermark text, the attachments
	/// and the encryption with the passwords and permissions.
	/// </summary>
	public sealed partial class PdfExport
	{
		/// <summary>
		/// Lengths from the document are in inches, and multiplying by this gives PDF points: an
		/// 8.5 × 11 inch page becomes 612 × 792.
		/// </summary>
		private const double PointsPerInch = 72;
		/// <summary>
		/// May be null; ToXFont then falls back to the font's own name.
		/// </summary>
		private readonly IDocumentFontsFactory _fontsFactory;
		private readonly ExportSettings _exportSettings;

		static PdfExport()
		{
			// Runs once, before any PdfExport exists, so a resolver is in place before any XFont
			// is created; a resolver that is already set is kept.
			if (GlobalFontSettings.FontResolver == null)
				GlobalFontSettings.FontResolver = new PdfFontResolver();
		}

		public PdfExport(IDocumentFontsFactory fontsFactory, ExportSettings exportSettings)
		{
			_fontsFactory = fontsFactory;
			_exportSettings = exportSettings;
		}

		/// <summary>
		/// Writes the pages to the stream. The bookmarks (null when none are wanted) point at pages by their
		/// number in the document; pagesMap holds the numbers of the pages that are written, in their order.
		/// </summary>
		public void Export(IEnumerable<Page> pages, BookmarksCollection bookmarks, Dictionary<int, int> pagesMap, Stream stream, PdfSettings settings)
		{
			var document = new PdfDocument();
			document.Version = ToVersionNumber(settings.Version);
			// Both flags follow the one setting, so content streams and the rest of the file are
			// either compressed together or left plain together.
			document.Options.CompressContentStreams = settings.Compress;
			document.Options.NoCompression = !settings.Compress;
			WriteInfo(document, settings.Options);
			WritePrintPresets(document, settings.PrintPresets, settings.PrintOnOpen);
			var pdfPages = new List<PdfPage>();
			foreach (var page in pages)
			{
				var pdfPage = document.AddPage();
				pdfPage.Width = XUnit.FromPoint(page.Width * PointsPerInch);
				pdfPage.Height = XUnit.FromPoint(page.Height * PointsPerInch);
				using (var graphics = XGraphics.FromPdfPage(pdfPage))
				{
					// The watermark is drawn after the page's items, so it lies over them; the
					// graphics is disposed before the next page is added.
					new PageWriter(graphics, page, this).Write();
					WriteWatermark(graphics, pdfPage, settings.Watermark);
				}
				pdfPages.Add(pdfPage);
			}
			if (bookmarks != null && pagesMap != null)
			{
				// Maps each page number to its place among the written pages, in the keys' order:
				// keys 3, 5, 7 give 3→0, 5→1, 7→2, so a bookmark on page 5 points at pdfPages[1].
				var positions = pagesMap.Keys.Select((number, index) => new { number, index }).ToDictionary(p => p.number, p => p.index);
				AddOutlines(document.Outlines, bookmarks, positions, pdfPages);
			}
			foreach (var attachment in settings.Attachments)
				document.AddEmbeddedFile(attachment.Name, new MemoryStream(attachment.Content));
			// Encryption and signature are only registered here and take effect when Save writes
			// the file, so both must come before it.
			WriteSecurity(document, settings.Security);
			ApplySignature(document, settings.Signature);
			document.Save(stream, false);
		}

		/// <summary>
		/// PDFsharp takes the version times ten, so Pdf17 gives 17; Pdf14 and any value not listed
		/// give 14.
		/// </summary>
		private static int ToVersionNumber(PdfVersion version)
		{
			switch (version)
			{
				case PdfVersion.Pdf11: return 11;
				case PdfVersion.Pdf12: return 12;
				case PdfVersion.Pdf13: return 13;
				case PdfVersion.Pdf15: return 15;
				case PdfVersion.Pdf16: return 16;
				case PdfVersion.Pdf17: return 17;
				default: return 14;
			}
		}

		/// <summary>
		/// Null strings become empty ones. Only the Outlines flag of DisplayMode is read, and it
		/// makes the viewer open with the bookmarks panel.
		/// </summary>
		private static void WriteInfo(PdfDocument document, DocumentOptions options)
		{
			document.Info.Title = options.Title ?? string.Empty;
			document.Info.Author = options.Author ?? string.Empty;
			document.Info.Subject = options.Subject ?? string.Empty;
			document.Info.Keywords = options.Keywords ?? string.Empty;
			document.Info.Creator = options.Application ?? string.Empty;
			if ((options.DisplayMode & DisplayMode.Outlines) != 0)
				document.PageMode = PdfPageMode.UseOutlines;
			var preferences = document.ViewerPreferences;
			preferences.HideToolbar = options.HideToolbar;
			preferences.HideMenubar = options.HideMenubar;
			preferences.HideWindowUI = options.HideWindowUI;
			preferences.FitWindow = options.FitWindow;
			preferences.CenterWindow = options.CenterWindow;
			preferences.DisplayDocTitle = options.DisplayTitle;
		}

		/// <summary>
		/// The print dialog presets of the viewer preferences, and the print action run when the document opens.
		/// </summary>
		private static void WritePrintPresets(PdfDocument document, PrintPresets presets, bool printOnOpen)
		{
			var preferences = document.ViewerPreferences.Elements;
			// Simplex writes nothing; any other mode is written under its enum name as a PDF name.
			if (presets.DuplexMode != Enums.DuplexMode.Simplex)
				preferences.SetName("/Duplex", "/" + presets.DuplexMode);
			if (presets.PageScaling == Enums.PageScaling.None)
				preferences.SetName("/PrintScaling", "/None");
			// The copy count is written only when it is above Default.
			if (presets.NumberOfCopies > Enums.NumberOfCopies.Default)
				preferences.SetInteger("/NumCopies", (int)presets.NumberOfCopies);
			if (presets.PaperSourceByPageSize)
				preferences.SetBoolean("/PickTrayByPDFSize", true);
			if (!string.IsNullOrEmpty(presets.PrintPageRange))
			{
				// Each comma-separated part becomes a zero-based pair of first and last page, so
				// "1-3,5" gives [0 2 4 4]; a part without a dash uses its one number for both
				// ends. A part that isn't a number makes int.Parse throw and ends the export.
				var ranges = new PdfArray(document);
				foreach (var part in presets.PrintPageRange.Split(','))
				{
					var bounds = part.Split('-');
					ranges.Elements.Add(new PdfInteger(int.Parse(bounds[0].Trim()) - 1));
					ranges.Elements.Add(new PdfInteger(int.Parse(bounds[bounds.Length - 1].Trim()) - 1));
				}
				preferences["/PrintPageRange"] = ranges;
			}
			// The open action runs a viewer script that prints without showing the print dialog.
			if (printOnOpen)
			{
				var action = new PdfDictionary(document);
				action.Elements.SetName("/S", "/JavaScript");
				action.Elements.SetString("/JS", "this.print({bUI: false});");
				document.Internals.Catalog.Elements["/OpenAction"] = action;
			}
		}

		/// <summary>
		/// Walks the bookmark tree. A bookmark whose page wasn't written, or whose place lies past
		/// the written pages, is skipped together with all its children.
		/// </summary>
		private static void AddOutlines(PdfOutlineCollection outlines, BookmarksCollection bookmarks, Dictionary<int, int> positions, List<PdfPage> pages)
		{
			foreach (var bookmark in bookmarks)
			{
				if (!positions.TryGetValue(bookmark.PageNumber, out var index) || index >= pages.Count)
					continue;
				var outline = outlines.Add(bookmark.Label, pages[index], true);
				outline.PageDestinationType = PdfPageDestinationType.Xyz;
				// The destination's top is the bookmark's inch position in points, e.g. 1.5 inches
				// gives 108.
				outline.Top = bookmark.Top * PointsPerInch;
				AddOutlines(outline.Outlines, bookmark.Children, positions, pages);
			}
		}

		/// <summary>
		/// Text is centered on the page and turned by the negated angle. A null font name gives
		/// Arial, and a size of zero or less gives 20. Save and Restore keep the rotation out of
		/// later drawing.
		/// </summary>
		private static void WriteWatermark(XGraphics graphics, PdfPage page, Watermark watermark)
		{
			if (string.IsNullOrEmpty(watermark.Text))
				return;
			var font = new XFont(watermark.FontName ?? "Arial", watermark.FontSize > 0 ? watermark.FontSize : 20, ToXFontStyle(watermark.FontStyle));
			var center = new XPoint(page.Width.Point / 2, page.Height.Point / 2);
			var state = graphics.Save();
			graphics.RotateAtTransform(-watermark.Angle, center);
			graphics.DrawString(watermark.Text, font, new XSolidBrush(XColor.FromArgb(watermark.Color.ToArgb())), center, XStringFormats.Center);
			graphics.Restore(state);
		}

		private static void WriteSecurity(PdfDocument document, Security security)
		{
			if (!security.Encrypt)
				return;
			var pdfSecurity = document.SecuritySettings;
			pdfSecurity.UserPassword = security.UserPassword ?? string.Empty;
			// A document with a user password and no owner password would open with every permission.
			pdfSecurity.OwnerPassword = string.IsNullOrEmpty(security.OwnerPassword) ? Guid.NewGuid().ToString("N") : security.OwnerPassword;
			var permissions = security.Permissions;
			// Each PDFsharp permission is granted only when its flag is set; AllowPrint grants
			// both plain and full-quality printing.
			pdfSecurity.PermitPrint = (permissions & PdfPermissions.AllowPrint) != 0;
			pdfSecurity.PermitFullQualityPrint = (permissions & PdfPermissions.AllowPrint) != 0;
			pdfSecurity.PermitModifyDocument = (permissions & PdfPermissions.AllowModifyContents) != 0;
			pdfSecurity.PermitExtractContent = (permissions & PdfPermissions.AllowCopy) != 0;
			pdfSecurity.PermitAnnotations = (permissions & PdfPermissions.AllowModifyAnnotations) != 0;
			pdfSecurity.PermitFormsFill = (permissions & PdfPermissions.AllowFillIn) != 0;
			pdfSecurity.PermitAssembleDocument = (permissions & PdfPermissions.AllowAssembly) != 0;
		}

		/// <summary>
		/// Each of the four flags is carried over on its own, so combinations survive: Bold with
		/// Italic gives Bold|Italic.
		/// </summary>
		private static XFontStyleEx ToXFontStyle(GrapeCity.ActiveReports.Document.Drawing.FontStyle style)
		{
			var result = XFontStyleEx.Regular;
			if ((style & GrapeCity.ActiveReports.Document.Drawing.FontStyle.Bold) != 0) result |= XFontStyleEx.Bold;
			if ((style & GrapeCity.ActiveReports.Document.Drawing.FontStyle.Italic) != 0) result |= XFontStyleEx.Italic;
			if ((style & GrapeCity.ActiveReports.Document.Drawing.FontStyle.Underline) != 0) result |= XFontStyleEx.Underline;
			if ((style & GrapeCity.ActiveReports.Document.Drawing.FontStyle.Strikeout) != 0) result |= XFontStyleEx.Strikeout;
			return result;
		}

		/// <summary>
		/// The PDF font of a document font: the first family that the fonts factory names for it, else its own.
		/// </summary>
		private XFont ToXFont(DrawingFont font)
		{
			// Any null along the chain (no factory, no list, an empty list) falls back to the
			// document font's name.
			var family = _fontsFactory?.GetFonts(font)?.FirstOrDefault()?.FontFamilyName ?? font.Name;
			return new XFont(family, font.SizeInPoints, ToXFontStyle(font.Style));
		}

		/// <summary>
		/// Settings of the export that come from the document.
		/// </summary>
		public sealed class ExportSettings
		{
			public LineBreakingAlgorithm LineBreaking { get; set; }
		}

		/// <summary>
		/// Plays the canvas items of one page on a PDF page, keeping the drawing state they set.
		/// </summary>
		private sealed class PageWriter
		{
			private readonly XGraphics _graphics;
			private readonly Page _page;
			private readonly PdfExport _owner;
			/// <summary>
			/// Each IntersectClip pushes the state from before it, and a PopClip restores that
			/// state, which undoes the clip; a PopClip with nothing pushed is ignored.
			/// </summary>
			private readonly Stack<XGraphicsState> _clips = new Stack<XGraphicsState>();
			/// <summary>
			/// Transparent until a BackColor item arrives, so by default BackBrush gives shapes no
			/// fill.
			/// </summary>
			private XColor _backColor = XColors.Transparent;
			private XColor _foreColor = XColors.Black;
			/// <summary>
			/// Null until a SelectFont item arrives; DrawText then uses Arial 10.
			/// </summary>
			private XFont _font;
			private DrawingFont _documentFont;
			private double _penWidth = 1;
			private PenStyles _penStyle = PenStyles.Solid;
			private CanvasType _alignment = CanvasType.TextLeft;
			private VerticalTextAlignment _verticalAlignment;
			/// <summary>
			/// In tenths of a degree, so 900 is a quarter turn.
			/// </summary>
			private int _textAngle;

			public PageWriter(XGraphics graphics, Page page, PdfExport owner)
			{
				_graphics = graphics;
				_page = page;
				_owner = owner;
			}

			/// <summary>
			/// Items are played in order: setting items only change fields, and drawing items read
			/// those fields as the earlier items left them.
			/// </summary>
			public void Write()
			{
				foreach (var item in _page.CanvasItems)
				{
					switch (item)
					{
						case BackColor back: _backColor = ToXColor(back.Color); break;
						case ForeColor fore: _foreColor = ToXColor(fore.Color); break;
						// The index picks from the page's own font table. The document font is
						// kept too, so DrawText can ask the text layout for its line height.
						case SelectFont select: _font = _owner.ToXFont(_documentFont = _page.Fonts[select.FontIndex]); break;
						// The thickness is scaled by 72/96 into points, e.g. 4 gives 3.
						case PenWidth pen: _penWidth = pen.PenThickness * PointsPerInch / 96; break;
						case TextAngle angle: _textAngle = angle.Angle; break;
						case SettingItem setting when setting.Type == CanvasType.PenStyle: _penStyle = (PenStyles)setting.Value; break;
						case SettingItem setting when setting.Type == CanvasType.VerticalTextAlignment: _verticalAlignment = (VerticalTextAlignment)setting.Value; break;
						case IntersectClip clip:
							_clips.Push(_graphics.Save());
							_graphics.IntersectClip(ToXRect(clip.Rectangle));
							break;
						case DrawText2 text: DrawText(text); break;
						case ShapeItem shape: DrawShape(shape); break;
						case ResourcedCanvasItem image: DrawImage(image); break;
						default:
							// Alignment items have no class of their own, so any type in the
							// TextLeft..TextDistributed range becomes the alignment.
							if (item.Type == CanvasType.PopClip && _clips.Count > 0)
								_graphics.Restore(_clips.Pop());
							else if (item.Type >= CanvasType.TextLeft && item.Type <= CanvasType.TextDistributed)
								_alignment = item.Type;
							break;
					}
				}
			}

			private static XColor ToXColor(System.Drawing.Color color) => XColor.FromArgb(color.ToArgb());

			private static XRect ToXRect(System.Drawing.RectangleF r)
				=> new XRect(r.X * PointsPerInch, r.Y * PointsPerInch, r.Width * PointsPerInch, r.Height * PointsPerInch);

			private XPen Pen()
			{
				// These styles give no pen, and DrawShape then skips lines.
				if (_penStyle == PenStyles.Transparent || _penStyle == PenStyles.None)
					return null;
				// Styles not listed below keep the default solid dash style.
				var pen = new XPen(_foreColor, _penWidth);
				switch (_penStyle)
				{
					case PenStyles.Dash: pen.DashStyle = XDashStyle.Dash; break;
					case PenStyles.Dot: pen.DashStyle = XDashStyle.Dot; break;
					case PenStyles.DashDot: pen.DashStyle = XDashStyle.DashDot; break;
					case PenStyles.DashDotDot: pen.DashStyle = XDashStyle.DashDotDot; break;
				}
				return pen;
			}

			private void DrawText(DrawText2 text)
			{
				var font = _font ?? new XFont("Arial", 10);
				var bounds = ToXRect(text.Bounds);
				// At a quarter turn the text runs along the box's height: it is laid out in the box turned back.
				if (Math.Abs(_textAngle) % 1800 == 900)
					bounds = new XRect(bounds.Center.X - bounds.Height / 2, bounds.Center.Y - bounds.Width / 2, bounds.Height, bounds.Width);
				// The lines stand at the height that the document's text layout measured them with, where it gives one.
				var lineHeight = _documentFont != null && _page.TextLayoutService is Core.Document.ITextLineHeightService layout
					? layout.GetLineHeight(_documentFont) * PointsPerInch : font.GetHeight();
				// Middle and Bottom move the first line down by the space the lines leave. In a
				// 72-point box with two 14-point lines, the text starts 22 points lower for Middle
				// and 44 for Bottom.
				var top = bounds.Top;
				if (_verticalAlignment == VerticalTextAlignment.Middle)
					top += (bounds.Height - lineHeight * text.Lines.Length) / 2;
				else if (_verticalAlignment == VerticalTextAlignment.Bottom)
					top += bounds.Height - lineHeight * text.Lines.Length;
				// Only TextCenter and TextRight have formats of their own; every other alignment
				// is drawn left-aligned.
				var format = _alignment == CanvasType.TextCenter ? XStringFormats.TopCenter
					: _alignment == CanvasType.TextRight ? XStringFormats.TopRight : XStringFormats.TopLeft;
				var state = _graphics.Save();
				// Turns about the box center by the negated angle in degrees, so 450 turns by -45;
				// Restore undoes the turn after the lines are drawn.
				if (_textAngle != 0)
					_graphics.RotateAtTransform(-_textAngle / 10.0, bounds.Center);
				var brush = new XSolidBrush(_foreColor);
				foreach (var line in text.Lines)
				{
					// An empty line draws nothing but still takes its line height.
					if (!string.IsNullOrEmpty(line))
						_graphics.DrawString(line, font, brush, new XRect(bounds.Left, top, bounds.Width, lineHeight), format);
					top += lineHeight;
				}
				_graphics.Restore(state);
			}

			private void DrawShape(ShapeItem shape)
			{
				var r = ToXRect(shape.Bounds);
				var pen = Pen();
				switch (shape.Type)
				{
					// Both line kinds are drawn as one stroke from the bounds' top-left corner to
					// the corner diagonally opposite.
					case CanvasType.DrawLine:
					case CanvasType.DrawDoubleLine:
						if (pen != null)
							_graphics.DrawLine(pen, r.X, r.Y, r.X + r.Width, r.Y + r.Height);
						break;
					case CanvasType.FillRect:
						// Fills with the back color even when it is transparent, and draws no
						// outline.
						_graphics.DrawRectangle(new XSolidBrush(_backColor), r);
						break;
					case CanvasType.DrawRect:
						_graphics.DrawRectangle(pen, BackBrush(), r);
						break;
					case CanvasType.DrawEllipse:
					case CanvasType.DrawEllipseDoubleLine:
						_graphics.DrawEllipse(pen, BackBrush(), r);
						break;
					case CanvasType.DrawRoundRect:
					case CanvasType.DrawRoundRectDoubleLine:
						// Only the first radius is used. It is doubled because the corner size is
						// the ellipse's full width, so 0.1 inch gives 14.4 points; with no radii
						// the corners are square.
						var radius = (shape.Radii.Length > 0 ? shape.Radii[0] : 0) * PointsPerInch * 2;
						_graphics.DrawRoundedRectangle(pen, BackBrush(), r, new XSize(radius, radius));
						break;
				}
			}

			/// <summary>
			/// A fully transparent back color gives no brush, so the shape gets no fill.
			/// </summary>
			private XBrush BackBrush() => _backColor.A == 0 ? null : new XSolidBrush(_backColor);

			private void DrawImage(ResourcedCanvasItem item)
			{
				// Asks for PNG or JPEG data. When no stream comes back the image is skipped;
				// otherwise it is stretched to its bounds.
				var data = item.ConvertImageData(new[] { ImageFormat.Png, ImageFormat.Jpeg }, false);
				if (data.MemoryStream == null)
					return;
				using (var image = XImage.FromStream(data.MemoryStream))
					_graphics.DrawImage(image, ToXRect(item.Bounds));
			}
		}
	}
}
