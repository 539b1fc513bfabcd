using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Threading;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Export.Pdf.Internal;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.Tools;
using PdfSharp.Drawing;
using CorePdfExport = GrapeCity.ActiveReports.Core.Export.Pdf.Section.PdfExport;
using CoreSettings = GrapeCity.ActiveReports.Core.Export.Pdf.Section.PdfSettings;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;
using DrawingFontStyle = GrapeCity.ActiveReports.Document.Drawing.FontStyle;
using DrawingImage = GrapeCity.ActiveReports.Document.Drawing.Image;
using DigestAlgorithm = GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureDigestAlgorithm;
using OID = GrapeCity.Documents.Pdf.OID;
using SectionPage = GrapeCity.ActiveReports.Document.Section.Page;
using TextAlignment = GrapeCity.ActiveReports.Document.Section.TextAlignment;

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
	/// <summary>
	/// Lays a page report out and writes its pages as PDF. Each page of the layout becomes a page of the section
	/// document's model: the text boxes, lines, rectangles and images of its header (a chart: its box, as part 009 draws it), body and footer at their
	/// positions, with their fonts, colours, backgrounds and borders. The PDF core of the section export
	/// (<see cref="CorePdfExport"/>, on PDFsharp) writes those pages with the document information, viewer
	/// preferences, watermark, attachments and security of the settings, and the document map of the layout as
	/// outlines that point at the pages and places of their items. PdfRenderingExtension checks its licence
	/// (PdfLicenseProvider: the trial licence) before it hands a report over.
	/// </summary>
	[System.ComponentModel.LicenseProvider(typeof(Internal.PdfLicenseProvider))]
	internal sealed class PdfExport
	{
		private const float TwipsPerInch = 1440f;
		private const float PointsPerInch = 72f;
		private readonly IFontsFactory _fonts;
		private readonly ExportSettings _exportSettings;

		/// <param name="fonts">The fonts the layout measures text with and the writer draws it in.</param>
		/// <param name="renderersFactory">The renderers of the report items; the items are drawn here, so none is asked for.</param>
		/// <param name="exportSettings">The image converter and the line breaking of the report.</param>
		public PdfExport(IFontsFactory fonts, RenderersFactory renderersFactory, ExportSettings exportSettings)
		{
			_fonts = fonts;
			_exportSettings = exportSettings;
		}

		public sealed class ExportSettings
		{
			public IImageConverterService ConverterService { get; set; }
			public LineBreakingAlgorithm LineBreaking { get; set; }
		}

		public void Export(IReport report, Stream stream, IProgress<ProgressInfo> progress, PdfSettings settings, CancellationToken cancel)
		{
			var factory = report.GetService(typeof(ILayoutEngineFactory)) as ILayoutEngineFactory
				?? throw new InvalidOperationException("The report gives no layout engine.");
			var device = new TargetDevice(TargetDeviceKind.Export, InteractivityType.Static, null, settings.PageSettings.IsPaginated, false);
			var metrics = new TextMetricsProvider(_fonts, new TextMetricsProvider.TextSettings { LineBreaking = _exportSettings.LineBreaking });
			var tree = factory.GetLayoutEngine().BuildLayout(new LayoutInfo(report, device, metrics, state =>
			{
				progress?.Report(new ProgressInfo(state.LayoutTree.PageCount));
				return !cancel.IsCancellationRequested;
			}));
			cancel.ThrowIfCancellationRequested();

			// The core writer sets PDFsharp's font resolver, which measuring text below needs; it draws the text in the
			// families that the report's fonts factory names, as the section export does.
			var writer = new CorePdfExport(new GrapeCity.ActiveReports.FontResolver.CustomDocumentFontsFactory(_fonts), new CorePdfExport.ExportSettings { LineBreaking = _exportSettings.LineBreaking });
			var first = Math.Max(1, settings.StartPage);
			var last = settings.EndPage > 0 ? Math.Min(settings.EndPage, tree.PageCount) : tree.PageCount;
			var pages = new List<SectionPage>();
			var pageMap = new PhysicalPageMap();
			using (var measure = XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards))
			{
				for (var number = first; number <= last; number++)
				{
					cancel.ThrowIfCancellationRequested();
					pages.Add(new PageWriter(this, measure).Write(tree[number - 1]));
					pageMap.AddPage(tree[number - 1], Matrix3x2.CreateScale(1 / TwipsPerInch), pages.Count);
				}
			}
			var outlines = tree.MetadataDictionary?[".TOC"] is IMetadataDictionary toc ? ToOutlines(toc, pageMap) : null;
			writer.Export(pages, outlines, Enumerable.Range(1, pages.Count).ToDictionary(n => n, n => n), stream, ToCoreSettings(settings));
		}

		/// <summary>
		/// The entries of the document map as outlines, each pointing at the written page and the top (in inches)
		/// of its item; entries on pages that are not written are left out with their children.
		/// </summary>
		private static BookmarksCollection ToOutlines(IMetadataDictionary entries, PhysicalPageMap pageMap)
		{
			var outlines = new BookmarksCollection();
			foreach (var entry in entries)
			{
				var area = entry.LayoutArea;
				var destination = area?.Page == null ? null : pageMap.GetPhysicalDestination(area.Page.PageNumber, PageBounds(area));
				if (destination == null)
					continue;
				var outline = new BookmarkNode(entry.Name, destination.PageNumber, destination.Area.Top);
				if (entry is IMetadataDictionary children)
					outline.Children.AddRange(ToOutlines(children, pageMap));
				outlines.Add(outline);
			}
			return outlines;
		}

		/// <summary>
		/// The bounds of the area on its page, in twips.
		/// </summary>
		private static RectangleF PageBounds(ILayoutArea area)
		{
			float left = 0, top = 0;
			for (var a = area; a != null; a = a.Parent)
			{
				left += a.Left;
				top += a.Top;
			}
			return new RectangleF(left, top, area.Width, area.Height);
		}

		private static CoreSettings ToCoreSettings(PdfSettings settings)
		{
			var result = new CoreSettings { PrintOnOpen = settings.PrintOnOpen, Compress = settings.RenderingInfo.Compression != System.IO.Compression.CompressionLevel.NoCompression };
			var info = settings.DocumentInfo;
			var options = result.Options;
			options.Title = info.Title;
			options.Author = info.Author;
			options.Subject = info.Subject;
			options.Keywords = info.Keywords;
			options.Application = info.Application;
			var viewer = settings.ViewerPreferences;
			options.HideToolbar = viewer.HideToolbar;
			options.HideMenubar = viewer.HideMenubar;
			options.HideWindowUI = viewer.HideWindowUI;
			options.FitWindow = viewer.FitWindow || viewer.SizeToFit;
			options.CenterWindow = viewer.CenterWindow;
			options.DisplayTitle = viewer.DisplayTitle;

			var presets = settings.PrintOptions;
			result.PrintPresets.DuplexMode = presets.DuplexMode;
			result.PrintPresets.PageScaling = presets.PageScaling;
			result.PrintPresets.NumberOfCopies = presets.NumberOfCopies;
			result.PrintPresets.PrintPageRange = presets.PrintPageRange;
			result.PrintPresets.PaperSourceByPageSize = presets.PaperSourceByPageSize;

			var watermark = settings.Watermark;
			result.Watermark.Text = watermark.Title;
			result.Watermark.Angle = watermark.Angle;
			result.Watermark.Color = watermark.Color;
			result.Watermark.PrintOnly = watermark.PrintOnly;
			if (watermark.Font != null)
			{
				result.Watermark.FontName = watermark.Font.Family;
				result.Watermark.FontSize = watermark.Font.Size;
				result.Watermark.FontStyle = watermark.Font.Style == GrapeCity.ActiveReports.Drawing.FontStyle.Italic ? DrawingFontStyle.Italic : DrawingFontStyle.Regular;
			}

			var security = settings.Security;
			result.Security.Encrypt = security.Encrypt;
			result.Security.UserPassword = security.UserPassword;
			result.Security.OwnerPassword = security.OwnerPassword;
			result.Security.Permissions = security.Permissions;

			foreach (var attachment in settings.Attachments)
				result.Attachments.Add(new Core.Export.Pdf.Section.AttachmentInfo
				{
					Name = attachment.Name,
					MIMEType = attachment.MIMEType,
					CreationDate = attachment.CreationDate,
					ModificationDate = attachment.ModificationDate,
					Relationship = attachment.Relationship,
					Content = attachment.Content,
					Description = attachment.Description
				});
			CopySigning(settings.SigningInfo, result.Signature);
			return result;
		}

		/// <summary>
		/// The signature for the core writer: the digest comes back from its identifier; the stamp font from its family,
		/// size and italic style.
		/// </summary>
		private static void CopySigning(GrapeCity.ActiveReports.Export.Pdf.Settings.SigningInfo signing, GrapeCity.ActiveReports.Core.Export.Pdf.Section.Signature signature)
		{
			signature.Certificate = signing.Certificate;
			signature.Reason = signing.Reason;
			signature.Location = signing.Location;
			signature.ContactInfo = signing.ContactInfo;
			signature.SigningDateTime = signing.SigningDateTime;
			signature.SignatureCertificationLevel = signing.SignatureCertificationLevel;
			signature.SignatureFormat = signing.Pkcs7SignatureFormat;
			var digest = signing.HashAlgorithms;
			signature.SignatureDigestAlgorithm = digest == OID.HashAlgorithms.SHA256.ToString() ? DigestAlgorithm.SHA256
				: digest == OID.HashAlgorithms.SHA384.ToString() ? DigestAlgorithm.SHA384
				: digest == OID.HashAlgorithms.SHA512.ToString() ? DigestAlgorithm.SHA512 : DigestAlgorithm.SHA1;
			if (signing.TimeStamp != null)
			{
				signature.TimeStamp.ServerUrl = new Uri(signing.TimeStamp.ServerUrl);
				signature.TimeStamp.UserName = signing.TimeStamp.UserName;
				signature.TimeStamp.Password = signing.TimeStamp.Password;
			}
			var stamp = signing.Stamp;
			signature.Stamp.VisibilityType = stamp.VisibilityType;
			signature.Stamp.Text = stamp.Text;
			signature.Stamp.ImageBytes = stamp.Image?.Data;
			if (stamp.Font != null)
				signature.Stamp.Font = new DrawingFont(stamp.Font.Family, stamp.Font.Size, stamp.Font.Style == GrapeCity.ActiveReports.Drawing.FontStyle.Italic ? DrawingFontStyle.Italic : DrawingFontStyle.Regular);
			signature.Stamp.Bounds = stamp.Bounds;
			signature.Stamp.PageIndex = stamp.PageIndex;
			signature.Stamp.TextColor = stamp.TextColor;
			signature.Stamp.TextAlignment = stamp.TextAlignment;
			signature.Stamp.TextRectangle = stamp.TextRectangle;
			signature.Stamp.ImageAlignment = stamp.ImageAlignment;
			signature.Stamp.ImageRectangle = stamp.ImageRectangle;
		}

		/// <summary>
		/// Draws the areas of one layout page on a page of the section document's model, in inches.
		/// </summary>
		private sealed class PageWriter
		{
			private readonly PdfExport _owner;
			private readonly XGraphics _measure;
			private readonly SectionPage _page = new SectionPage();

			public PageWriter(PdfExport owner, XGraphics measure)
			{
				_owner = owner;
				_measure = measure;
			}

			public SectionPage Write(ILayoutPage layoutPage)
			{
				_page.Width = layoutPage.Width / TwipsPerInch;
				_page.Height = layoutPage.Height / TwipsPerInch;
				if (layoutPage is ILayoutPrintPage printPage)
				{
					_page.Width = printPage.PaperWidth / TwipsPerInch;
					_page.Height = printPage.PaperHeight / TwipsPerInch;
				}
				foreach (var band in new[] { layoutPage.Header, layoutPage.BodyArea, layoutPage.Footer })
					if (band != null)
						WriteChildren(band, band.Left, band.Top);
				return _page;
			}

			private void WriteChildren(ILayoutArea area, float left, float top)
			{
				foreach (var child in area.Children)
					WriteArea(child, left + child.Left, top + child.Top);
			}

			/// <param name="left">Left of the area on the page, in twips.</param>
			/// <param name="top">Top of the area on the page, in twips.</param>
			private void WriteArea(ILayoutArea area, float left, float top)
			{
				var item = area.ReportItem;
				if (item != null && item.Hidden)
					return;
				var bounds = new RectangleF(left / TwipsPerInch, top / TwipsPerInch, area.Width / TwipsPerInch, area.Height / TwipsPerInch);
				var style = item?.Style;
				switch (item)
				{
					case ILine _:
						if (SetPen(style?.DefaultBorderStyle, style?.DefaultBorderColor, style?.DefaultBorderWidth ?? Length.Empty))
							_page.DrawLine(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
						return;
					case IImage image:
						WriteImage(image, bounds);
						break;
					case ITextBox textBox:
						WriteBackground(style, bounds);
						WriteText(textBox, style, bounds);
						break;
					default:
						WriteBackground(style, bounds);
						break;
				}
				WriteChildren(area, left, top);
				WriteBorders(style, bounds);
			}

			private void WriteBackground(IStyle style, RectangleF bounds)
			{
				var color = (style?.BackgroundColor).ToColor(Color.Transparent);
				if (color.A == 0)
					return;
				_page.BackColor = color;
				_page.FillRect(bounds);
			}

			private void WriteBorders(IStyle style, RectangleF bounds)
			{
				if (style == null)
					return;
				if (SetPen(style.LeftBorderStyle ?? style.DefaultBorderStyle, style.LeftBorderColor ?? style.DefaultBorderColor, Width(style.LeftBorderWidth, style.DefaultBorderWidth)))
					_page.DrawLine(bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
				if (SetPen(style.TopBorderStyle ?? style.DefaultBorderStyle, style.TopBorderColor ?? style.DefaultBorderColor, Width(style.TopBorderWidth, style.DefaultBorderWidth)))
					_page.DrawLine(bounds.Left, bounds.Top, bounds.Right, bounds.Top);
				if (SetPen(style.RightBorderStyle ?? style.DefaultBorderStyle, style.RightBorderColor ?? style.DefaultBorderColor, Width(style.RightBorderWidth, style.DefaultBorderWidth)))
					_page.DrawLine(bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
				if (SetPen(style.BottomBorderStyle ?? style.DefaultBorderStyle, style.BottomBorderColor ?? style.DefaultBorderColor, Width(style.BottomBorderWidth, style.DefaultBorderWidth)))
					_page.DrawLine(bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
			}

			private static Length Width(Length side, Length fallback) => side.IsEmpty ? fallback : side;

			/// <summary>
			/// Sets the pen of a border or line; false when its style draws nothing ("None" or none given).
			/// </summary>
			private bool SetPen(string borderStyle, string color, Length width)
			{
				PenStyles pen;
				switch ((borderStyle ?? "None").Trim().ToLowerInvariant())
				{
					case "solid": case "double": case "groove": case "ridge": case "inset": case "outset": case "windowinset": pen = PenStyles.Solid; break;
					case "dashed": pen = PenStyles.Dash; break;
					case "dotted": pen = PenStyles.Dot; break;
					case "dashdot": pen = PenStyles.DashDot; break;
					case "dashdotdot": pen = PenStyles.DashDotDot; break;
					default: return false;
				}
				_page.PenStyle = pen;
				_page.ForeColor = color.ToColor(Color.Black);
				// The pen width of the model is in pixels at 96 per inch; a border is 1pt when none is given.
				_page.PenWidth = (short)Math.Max(1, Math.Round((width.IsEmpty ? 1 : width.ToPoints()) * 96 / PointsPerInch));
				return true;
			}

			private void WriteText(ITextBox textBox, IStyle style, RectangleF bounds)
			{
				var text = textBox.ContentValue;
				if (string.IsNullOrEmpty(text))
					return;
				var font = ToFont(style);
				var inner = RectangleF.FromLTRB(
					bounds.Left + Inches(style?.PaddingLeft), bounds.Top + Inches(style?.PaddingTop),
					bounds.Right - Inches(style?.PaddingRight), bounds.Bottom - Inches(style?.PaddingBottom));
				_page.Font = font;
				_page.ForeColor = (style?.Color).ToColor(Color.Black);
				_page.TextAlignment = ToAlignment(style?.TextAlign);
				_page.VerticalTextAlignment = ToVerticalAlignment(style?.VerticalAlign);
				var lines = string.Equals(style?.WrapMode, "NoWrap", StringComparison.OrdinalIgnoreCase)
					? text.Replace("\r\n", "\n").Split('\n')
					: Wrap(text, font, inner.Width * PointsPerInch);
				_page.SaveClip();
				_page.IntersectClip(bounds);
				_page.DrawText(lines, inner.X, inner.Y, inner.Width, inner.Height);
				_page.RestoreClip();
			}

			private static float Inches(Length? length) => length == null || length.Value.IsEmpty ? 0 : (float)length.Value.ToInches();

			private static DrawingFont ToFont(IStyle style)
			{
				var family = string.IsNullOrWhiteSpace(style?.FontFamily) ? "Arial" : style.FontFamily;
				var size = style == null || style.FontSize.IsEmpty ? 10f : (float)style.FontSize.ToPoints();
				var fontStyle = DrawingFontStyle.Regular;
				var weight = style?.FontWeight ?? string.Empty;
				if (weight.IndexOf("bold", StringComparison.OrdinalIgnoreCase) >= 0 || weight == "Heavy" || (int.TryParse(weight, out var number) && number >= 600))
					fontStyle |= DrawingFontStyle.Bold;
				if (string.Equals(style?.FontStyle, "Italic", StringComparison.OrdinalIgnoreCase))
					fontStyle |= DrawingFontStyle.Italic;
				if (string.Equals(style?.TextDecoration, "Underline", StringComparison.OrdinalIgnoreCase))
					fontStyle |= DrawingFontStyle.Underline;
				if (string.Equals(style?.TextDecoration, "LineThrough", StringComparison.OrdinalIgnoreCase))
					fontStyle |= DrawingFontStyle.Strikeout;
				return new DrawingFont(family, size, fontStyle);
			}

			private static TextAlignment ToAlignment(string align)
			{
				switch ((align ?? string.Empty).ToLowerInvariant())
				{
					case "center": return TextAlignment.Center;
					case "right": return TextAlignment.Right;
					case "justify": return TextAlignment.Justify;
					default: return TextAlignment.Left;
				}
			}

			private static VerticalTextAlignment ToVerticalAlignment(string align)
			{
				switch ((align ?? string.Empty).ToLowerInvariant())
				{
					case "middle": return VerticalTextAlignment.Middle;
					case "bottom": return VerticalTextAlignment.Bottom;
					default: return VerticalTextAlignment.Top;
				}
			}

			/// <summary>
			/// Breaks the text into the lines that fit the width (in points), at spaces; a word wider than the
			/// line stands alone on its line.
			/// </summary>
			private string[] Wrap(string text, DrawingFont font, float width)
			{
				var xFont = new XFont(font.Name, font.SizeInPoints, ToXFontStyle(font.Style));
				var lines = new List<string>();
				foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n'))
				{
					var line = string.Empty;
					foreach (var word in paragraph.Split(' '))
					{
						var candidate = line.Length == 0 ? word : line + " " + word;
						if (line.Length > 0 && _measure.MeasureString(candidate, xFont).Width > width)
						{
							lines.Add(line);
							candidate = word;
						}
						line = candidate;
					}
					lines.Add(line);
				}
				return lines.ToArray();
			}

			private static XFontStyleEx ToXFontStyle(DrawingFontStyle style)
			{
				var result = XFontStyleEx.Regular;
				if ((style & DrawingFontStyle.Bold) != 0) result |= XFontStyleEx.Bold;
				if ((style & DrawingFontStyle.Italic) != 0) result |= XFontStyleEx.Italic;
				return result;
			}

			/// <summary>
			/// Draws the image of the report item, converted to a format the PDF takes; FitProportional keeps its
			/// proportions, the other sizings fill the area.
			/// </summary>
			private void WriteImage(IImage image, RectangleF bounds)
			{
				var locator = image.GetService(typeof(IImageLocatorService)) as IImageLocatorService;
				var data = locator?.GetImageData(image, true);
				if (data?.Stream == null)
					return;
				data = _owner._exportSettings.ConverterService?.Convert(data) ?? data;
				if (data.Stream == null)
					return;
				var picture = DrawingImage.FromStream(data.Stream);
				if (image.Sizing == ImageSizing.FitProportional && picture.Width > 0 && picture.Height > 0)
				{
					var scale = Math.Min(bounds.Width / picture.Width, bounds.Height / picture.Height);
					bounds = new RectangleF(bounds.X, bounds.Y, picture.Width * scale, picture.Height * scale);
				}
				_page.DrawImage(picture, bounds.X, bounds.Y, bounds.Width, bounds.Height);
			}
		}
	}
}
