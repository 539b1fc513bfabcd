/*
 * Builds section documents page by page in code, exports them with PdfExport to temporary files,
 * and reads the results back with poppler's pdftotext and pdfsig and with PdfSharp. Document is
 * the usual input. Export applies a test's settings to a fresh PdfExport before exporting an
 * optional page range. PdfToText reports both the text and whether pdftotext could open the file.
 * Signing supplies the certificate and the pdfsig report.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;

namespace Tests.Part014
{
	public class PdfExportTests
	{
		// A document of one page per text, each text at the top of its page, with a bookmark there.
		private static SectionDocument Document(params string[] texts)
		{
			var document = new SectionDocument();
			foreach (var text in texts)
			{
				// Each page is 8.5 by 11 inches; the text, the rule under it and the bookmark are
				// placed in inches on it.
				var page = document.CreatePage();
				page.Width = 8.5f;
				page.Height = 11f;
				page.Font = new DrawingFont("Arial", 14);
				page.DrawText(new[] { text }, 1, 1, 5, 0.5f);
				page.DrawLine(1, 1.6f, 6, 1.6f);
				page.AddBookmark(text, 1);
				document.Pages.Add(page);
			}
			return document;
		}

		private static string Export(SectionDocument document, Action<PdfExport> settings = null, string pageRange = null)
		{
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
			// Settings are applied before Export is called. A null pageRange exports every page,
			// and the exporter is disposed once the file is written.
			using (var export = new PdfExport())
			{
				settings?.Invoke(export);
				export.Export(document, file, pageRange);
			}
			return file;
		}

		// The text of a PDF as poppler's pdftotext reads it; its exit code tells whether it could open the file.
		private static string PdfToText(string file, out int exitCode, string password = null, string options = "")
		{
			// The options text comes first exactly as given, so it must end with a space, as
			// "-bbox " does. A password adds -upw before the quoted file name, and "-" sends the
			// text to standard output.
			var arguments = options + (password == null ? "" : "-upw " + password + " ") + "\"" + file + "\" -";
			using (var process = Process.Start(new ProcessStartInfo("pdftotext", arguments) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false }))
			{
				var text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				exitCode = process.ExitCode;
				return text;
			}
		}

		[Fact]
		public void WithoutAKeyTheExportRunsUnderTheTrialLicenceOnly()
		{
			using (var export = new PdfExport())
			{
				Assert.True(export.IsTrialLicense);
				Assert.False(export.IsProFeaturePermitted);
			}
		}

		[Fact]
		public void PageTextReadsBackFromTheFile()
		{
			var text = PdfToText(Export(Document("Quarterly totals")), out var exitCode);
			Assert.Equal(0, exitCode);
			Assert.Contains("Quarterly totals", text);
		}

		// The lines that the document's text layout broke are drawn at the line height it measured them with (which
		// the section layout places and splits them by), not at the PDF font's own height.
		[Fact]
		public void TextLinesStandAtTheLineHeightOfTheDocumentsTextLayout()
		{
			var document = new SectionDocument();
			var page = document.CreatePage();
			page.Width = 8.5f;
			page.Height = 11f;
			page.Font = new DrawingFont("Arial", 10);
			// The text layout service breaks the 40 lines into layout.Strings and measures their
			// total height, which is the height the block is drawn with.
			var layout = document.TextLayoutService.Layout(string.Join("\n", Enumerable.Range(1, 40).Select(i => "Line" + i)), page.Font, 5, new TextLayoutParams { MultiLine = true });
			page.DrawText(layout.Strings, 1, 1, 5, layout.Size.Height);
			document.Pages.Add(page);
			// -bbox prints one box per word. The pattern takes the yMin of each word starting with
			// Line, giving the tops of Line1 to Line40 in order.
			var tops = Regex.Matches(PdfToText(Export(document), out _, null, "-bbox "), "yMin=\"([0-9.]+)\"[^>]*>Line")
				.Cast<Match>().Select(m => double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
			Assert.Equal(40, tops.Length);
			// Forty equal lines put the first and last tops 39 line heights apart. If the layout
			// measured 7.5 inches, that is 7.5 × 72 × 39 / 40 = 526.5 points, and the check allows
			// half a point either way.
			var spread = layout.Size.Height * 72 * 39 / 40;
			Assert.InRange(tops[39] - tops[0], spread - 0.5, spread + 0.5);
		}

		[Fact]
		public void BookmarksBecomeOutlinesUnlessTurnedOff()
		{
			var document = Document("First", "Second");
			using (var pdf = PdfReader.Open(Export(document), PdfDocumentOpenMode.Import))
			{
				Assert.Equal(new[] { "First", "Second" }, new[] { pdf.Outlines[0].Title, pdf.Outlines[1].Title });
			}
			using (var pdf = PdfReader.Open(Export(document, e => e.ExportBookmarks = false), PdfDocumentOpenMode.Import))
				Assert.Equal(0, pdf.Outlines.Count);
		}

		[Fact]
		public void UserPasswordIsNeededToOpenAnEncryptedFile()
		{
			var file = Export(Document("Salaries"), e =>
			{
				e.Security.Encrypt = true;
				e.Security.UserPassword = "secret";
			});
			PdfToText(file, out var exitCode);
			Assert.NotEqual(0, exitCode);
			// The third argument is the user password, which PdfToText passes as -upw.
			Assert.Contains("Salaries", PdfToText(file, out exitCode, "secret"));
			Assert.Equal(0, exitCode);
		}

		[Fact]
		public void WatermarkTextIsOnThePage()
		{
			var text = PdfToText(Export(Document("Body"), e => e.Watermark.Text = "CONFIDENTIAL"), out _);
			Assert.Contains("CONFIDENTIAL", text);
		}

		[Fact]
		public void PageRangeKeepsOnlyTheChosenPagesAndTheirBookmarks()
		{
			// The range keeps pages 2 and 3. Their bookmarks become the first two outlines, and
			// page One's text is absent.
			var file = Export(Document("One", "Two", "Three"), null, "2-3");
			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
			{
				Assert.Equal(2, pdf.PageCount);
				Assert.Equal(new[] { "Two", "Three" }, new[] { pdf.Outlines[0].Title, pdf.Outlines[1].Title });
			}
			var text = PdfToText(file, out _);
			Assert.DoesNotContain("One", text);
			Assert.Contains("Two", text);
		}

		[Fact]
		public void DocumentOptionsBecomeTheDocumentInfo()
		{
			var file = Export(Document("Body"), e =>
			{
				e.Options.Title = "Annual report";
				e.Options.Author = "Finance";
				e.Options.Subject = "Totals";
			});
			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
			{
				Assert.Equal("Annual report", pdf.Info.Title);
				Assert.Equal("Finance", pdf.Info.Author);
				Assert.Equal("Totals", pdf.Info.Subject);
			}
		}
	
		[Fact]
		public void PrintPresetsBecomeViewerPreferences()
		{
			var file = Export(Document("Body"), e =>
			{
				e.PrintPresets.DuplexMode = GrapeCity.ActiveReports.Export.Pdf.Enums.DuplexMode.DuplexFlipLongEdge;
				e.PrintPresets.NumberOfCopies = GrapeCity.ActiveReports.Export.Pdf.Enums.NumberOfCopies.Three;
				// PDF stores a print page range as start and end pairs, so 1-2,4 becomes four
				// numbers in /PrintPageRange.
				e.PrintPresets.PrintPageRange = "1-2,4";
			});
			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
			{
				var preferences = pdf.Internals.Catalog.Elements.GetDictionary("/ViewerPreferences").Elements;
				Assert.Equal("/DuplexFlipLongEdge", preferences.GetName("/Duplex"));
				Assert.Equal(3, preferences.GetInteger("/NumCopies"));
				Assert.Equal(4, preferences.GetArray("/PrintPageRange").Elements.Count);
			}
		}

		[Fact]
		public void ASignedDocumentCarriesAValidSignatureOverTheWholeFileWithItsStamp()
		{
			var file = Export(Document("Signed page"), export =>
			{
				var signature = export.Signature;
				signature.Certificate = new X509Certificate2(Signing.Pfx("Report Signer"), Signing.Password, X509KeyStorageFlags.Exportable);
				signature.SignatureDigestAlgorithm = SignatureDigestAlgorithm.SHA384;
				signature.Reason = "Approved";
				signature.Location = "Head office";
				signature.VisibilityType = VisibilityType.Text;
				// Bounds are in inches from the top of the page: x 1, y 9, width 3, height 1.
				signature.Stamp.Bounds = new RectangleF(1, 9, 3, 1);
			});
			var info = Signing.PdfSig(file);
			Assert.Contains("Signer Certificate Common Name: Report Signer", info);
			Assert.Contains("Signing Hash Algorithm: SHA-384", info);
			// pdfsig's Total document signed line shows that the signature covers the whole file.
			Assert.Contains("Total document signed", info);
			Assert.Contains("Signature is Valid", info);
			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
			{
				// The first annotation on page 1 is the signature widget; its /AP entry holds the
				// drawn text stamp.
				var widget = (PdfDictionary)((PdfReference)pdf.Pages[0].Elements.GetArray("/Annots").Elements[0]).Value;
				var rect = widget.Elements.GetRectangle("/Rect");
				// The PDF rectangle is in points from the bottom-left corner. Left is 1 × 72 = 72,
				// bottom is 792 − (9 + 1) × 72 = 72 on an 11-inch (792-point) page, and width is 3
				// × 72 = 216.
				Assert.Equal(new[] { 72.0, 792 - 720.0, 216.0 }, new[] { rect.X1, rect.Y1, rect.Width });
				Assert.NotNull(widget.Elements.GetDictionary("/AP"));
			}
		}
	}
}
