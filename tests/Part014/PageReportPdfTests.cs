/*
 * Renders an .rdlx page report through the PDF rendering extension and checks the written file
 * with poppler's command-line tools and PdfSharp. Render is the shared path: it loads the
 * template, answers LocateDataSource with a generated order table, lets the test adjust Settings,
 * and copies the primary in-memory stream to a new temporary file whose path it returns. PdfToText
 * turns such a file into text and reports pdftotext's exit code. A few tests skip Render to pass
 * settings as a NameValueCollection or to supply their own report with a fonts factory.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Tests.Part014
{
	public class PageReportPdfTests
	{
		/// <summary>
		/// The path is resolved against the test assembly's base directory, so the data folder has
		/// to sit next to the built tests.
		/// </summary>
		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part014", "Orders.rdlx");

		// Renders the template with the given number of order rows to a PDF file, the way the program does.
		private static string Render(int rows, Action<Settings> configure = null)
		{
			var document = new PageDocument(new PageReport(new FileInfo(Template)));
			// Each time data is requested it gets a new table in which row i is ("Item i", 3 × i).
			// With rows = 3 that gives Item 1/3, Item 2/6 and Item 3/9, the values the first test
			// expects.
			document.LocateDataSource += (sender, args) =>
			{
				var table = new DataTable();
				table.Columns.Add("Item", typeof(string));
				table.Columns.Add("Quantity", typeof(int));
				for (var i = 1; i <= rows; i++)
					table.Rows.Add("Item " + i, i * 3);
				args.Data = table;
			};
			var settings = new Settings();
			configure?.Invoke(settings);
			var streams = new MemoryStreamProvider();
			document.Render(new PdfRenderingExtension(), streams, settings);
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
			using (var pdf = streams.GetPrimaryStream().OpenStream())
			using (var output = File.Create(file))
			{
				// CopyTo reads from the current position, so the stream is rewound first.
				pdf.Position = 0;
				pdf.CopyTo(output);
			}
			return file;
		}

		private static string PdfToText(string file, out int exitCode, string arguments = "")
		{
			using (var process = Process.Start(new ProcessStartInfo("pdftotext", arguments + " \"" + file + "\" -") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false }))
			{
				var text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				// A non-zero code means pdftotext could not read the file, as happens when the
				// user password is missing.
				exitCode = process.ExitCode;
				return text;
			}
		}

		private static string PdfToText(string file, string arguments = "") => PdfToText(file, out _, arguments);

		[Fact]
		public void APageReportBecomesAPdfWithItsTitleParameterAndRowsInOrder()
		{
			var text = PdfToText(Render(3));

			var expected = new[] { "Order book", "Region North", "Item", "Quantity", "Item 1", "3", "Item 2", "6", "Item 3", "9", "Page 1 of 1" };
			// Every expected string must be found, with the whole text as the failure message.
			// Their first positions must already be ascending, so title, header, rows and page
			// footer appear in this order.
			var positions = expected.Select(t => text.IndexOf(t, StringComparison.Ordinal)).ToArray();
			Assert.All(positions, p => Assert.True(p >= 0, text));
			Assert.Equal(positions.OrderBy(p => p), positions);
		}

		[Fact]
		public void ManyRowsGoOverSeveralPagesEachWithItsNumber()
		{
			var file = Render(80);

			int pages;
			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
				pages = pdf.PageCount;
			Assert.True(pages > 1);
			// Each page is extracted on its own with -f and -l and must carry its number and the
			// total, e.g. Page 2 of N.
			for (var page = 1; page <= pages; page++)
				Assert.Contains($"Page {page} of {pages}", PdfToText(file, $"-f {page} -l {page}"));
			// pdftotext ends lines with \n and pages with \f. Keeping the lines that begin with
			// "Item " and comparing them with Item 1 to Item 80 shows that no row is lost,
			// repeated or reordered across page breaks.
			var rows = PdfToText(file).Split('\n', '\f').Where(l => l.StartsWith("Item ")).ToArray();
			Assert.Equal(Enumerable.Range(1, 80).Select(i => "Item " + i), rows);
		}

		[Fact]
		public void StartAndEndPageKeepOnlyThosePages()
		{
			// Only page 2 is written, yet its footer still numbers it as page 2.
			var file = Render(80, s => { s.StartPage = 2; s.EndPage = 2; });

			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
				Assert.Equal(1, pdf.PageCount);
			Assert.Contains("Page 2 of", PdfToText(file));
		}

		[Fact]
		public void TheDocumentMapBecomesOutlinesOfTheWrittenPagesOnly()
		{
			string[] Titles(string file)
			{
				using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
					return pdf.Outlines.Select(o => o.Title).ToArray();
			}

			var all = Titles(Render(80));
			// The full map yields 81 outline titles: Orders followed by one per row.
			Assert.Equal(new[] { "Orders" }.Concat(Enumerable.Range(1, 80).Select(i => "Item " + i)), all);
			var second = Titles(Render(80, s => { s.StartPage = 2; s.EndPage = 2; }));
			// With only page 2 written, Orders is dropped, and the remaining outlines are exactly
			// the rows printed on that page, in the same order.
			Assert.DoesNotContain("Orders", second);
			Assert.Equal(PdfToText(Render(80, s => { s.StartPage = 2; s.EndPage = 2; })).Split('\n', '\f').Where(l => l.StartsWith("Item ")), second);
		}

		[Fact]
		public void DocumentInformationReachesTheFile()
		{
			var file = Render(1, s => { s.Title = "Orders of the week"; s.Author = "Sales"; });

			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
			{
				Assert.Equal("Orders of the week", pdf.Info.Title);
				Assert.Equal("Sales", pdf.Info.Author);
			}
		}

		[Fact]
		public void Version19WithoutATitleTakesTheApplicationAsTitle()
		{
			var file = Render(1, s => { s.Version = PdfVersion.Version1_9; s.Application = "Order desk"; });

			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
				Assert.Equal("Order desk", pdf.Info.Title);
		}

		[Fact]
		public void TheWatermarkIsWrittenOnThePages()
		{
			Assert.Contains("DRAFT", PdfToText(Render(1, s => s.WatermarkTitle = "DRAFT")));
		}

		[Fact]
		public void ViewerPreferencesAndPrintPresetsReachTheCatalog()
		{
			var file = Render(1, s =>
			{
				s.HideToolbar = true;
				s.PrintPresets = new GrapeCity.ActiveReports.Export.Pdf.PrintPresets { DuplexMode = GrapeCity.ActiveReports.Export.Pdf.Enums.DuplexMode.DuplexFlipLongEdge };
			});

			using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
			{
				var preferences = pdf.Internals.Catalog.Elements.GetDictionary("/ViewerPreferences").Elements;
				Assert.True(preferences.GetBoolean("/HideToolbar"));
				Assert.Equal("/DuplexFlipLongEdge", preferences.GetName("/Duplex"));
			}
		}

		// Settings.SizeToFit: "equivalent to calling the ViewerPreferences method with the FitWindow argument".
		[Fact]
		public void SizeToFitFitsTheViewerWindowAsFitWindowDoes()
		{
			using (var pdf = PdfReader.Open(Render(1, s => s.SizeToFit = true), PdfDocumentOpenMode.Import))
				Assert.True(pdf.Internals.Catalog.Elements.GetDictionary("/ViewerPreferences").Elements.GetBoolean("/FitWindow"));
		}

		// PdfRenderingExtension: "A font factory supplied by the report takes precedence over the global fonts."
		[Fact]
		public void TheTextIsWrittenInTheFamiliesTheReportsFontsFactoryNames()
		{
			// The document is passed to the extension wrapped in SerifReport, with an empty table
			// as data, so fonts are asked of the wrapper's factory.
			var document = new PageDocument(new PageReport(new FileInfo(Template)));
			document.LocateDataSource += (sender, args) => args.Data = new DataTable();
			var streams = new MemoryStreamProvider();
			new PdfRenderingExtension().Render(new SerifReport(document), streams, new Settings());
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
			using (var pdf = streams.GetPrimaryStream().OpenStream())
			using (var output = File.Create(file))
			{
				pdf.Position = 0;
				pdf.CopyTo(output);
			}
			// pdffonts lists the fonts used in the file, where the family named by the wrapper
			// must appear.
			using (var process = Process.Start(new ProcessStartInfo("pdffonts", "\"" + file + "\"") { RedirectStandardOutput = true, UseShellExecute = false }))
				Assert.Contains("DejaVu Serif", process.StandardOutput.ReadToEnd());
		}

		/// <summary>
		/// Wraps the page document as the report to render. GetService answers IFontsFactory with
		/// the wrapper itself and passes every other request to the document. GetFonts returns a
		/// collection holding only DejaVu Serif, whatever font is asked for.
		/// </summary>
		private sealed class SerifReport : GrapeCity.ActiveReports.Extensibility.Rendering.Components.IReport, GrapeCity.ActiveReports.Drawing.Core.IFontsFactory
		{
			private readonly PageDocument _document;
			public SerifReport(PageDocument document) => _document = document;
			public object GetService(Type serviceType) => serviceType == typeof(GrapeCity.ActiveReports.Drawing.Core.IFontsFactory) ? this : _document.GetService(serviceType);
			public GrapeCity.Documents.Text.FontCollection GetFonts(GrapeCity.ActiveReports.Drawing.FontInfo fontInfo) => new GrapeCity.Documents.Text.FontCollection { new GrapeCity.Documents.Text.Font("DejaVu Serif") };
		}

		[Fact]
		public void AttachmentsAreEmbedded()
		{
			// A five-byte text file is attached, and pdfdetach -list prints the names of the
			// embedded files.
			var file = Render(1, s => s.Attachments.Add(new GrapeCity.ActiveReports.Export.Pdf.AttachmentInfo { Name = "notes.txt", Content = System.Text.Encoding.ASCII.GetBytes("hello"), CreationDate = DateTime.UtcNow, ModificationDate = DateTime.UtcNow }));

			using (var process = Process.Start(new ProcessStartInfo("pdfdetach", "-list \"" + file + "\"") { RedirectStandardOutput = true, UseShellExecute = false }))
				Assert.Contains("notes.txt", process.StandardOutput.ReadToEnd());
		}

		[Fact]
		public void AUserPasswordLocksTheFile()
		{
			var file = Render(1, s => { s.Encrypt = true; s.UserPassword = "secret"; s.OwnerPassword = "owner"; });

			// Without the user password pdftotext fails with a non-zero code; with -upw it opens
			// the file and finds the title.
			PdfToText(file, out var exitCode);
			Assert.NotEqual(0, exitCode);
			Assert.Contains("Order book", PdfToText(file, out exitCode, "-upw secret"));
			Assert.Equal(0, exitCode);
		}

		[Fact]
		public void CompressionTurnedOffLeavesThePageContentsReadable()
		{
			// Renders with settings given as name/value strings and reads the raw PDF bytes as
			// ISO-8859-1, where each byte maps to exactly one character.
			string Contents(NameValueCollection settings)
			{
				var document = new PageDocument(new PageReport(new FileInfo(Template)));
				var streams = new MemoryStreamProvider();
				document.Render(new PdfRenderingExtension(), streams, settings);
				using (var pdf = streams.GetPrimaryStream().OpenStream())
				using (var reader = new StreamReader(pdf, System.Text.Encoding.GetEncoding(28591)))
					return reader.ReadToEnd();
			}

			// Tf is the PDF operator that selects a font. It shows in the raw bytes only when
			// content streams are left uncompressed, and the default compresses them.
			Assert.DoesNotContain(" Tf", Contents(new NameValueCollection()));
			Assert.Contains(" Tf", Contents(new NameValueCollection { { "Compression", "false" } }));
		}

		[Fact]
		public void AnArchivalVersionRefusesADocumentToAddBeforeTheReport()
		{
			var settings = new NameValueCollection { { "Version", "PDFA1b" }, { "DocumentToAddBeforeReport", "cover.pdf" } };
			var document = new PageDocument(new PageReport(new FileInfo(Template)));

			// Combining PDF/A-1b with a document to place before the report makes Render throw
			// InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => document.Render(new PdfRenderingExtension(), new MemoryStreamProvider(), settings));
		}

		[Fact]
		public void TheSignatureSettingsSignTheFileWithTheirCertificateAndDigest()
		{
			// Settings take the certificate as a file name plus password, so the generated PKCS#12
			// bytes are written to a temporary .pfx file first.
			var certificate = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pfx");
			File.WriteAllBytes(certificate, Signing.Pfx("Page Signer"));
			var info = Signing.PdfSig(Render(3, settings =>
			{
				settings.SignatureCertificateFileName = certificate;
				settings.SignatureCertificatePassword = Signing.Password;
				settings.SignatureDigestAlgorithm = GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureDigestAlgorithm.SHA512;
			}));
			Assert.Contains("Signer Certificate Common Name: Page Signer", info);
			Assert.Contains("Signing Hash Algorithm: SHA-512", info);
			Assert.Contains("Signature is Valid", info);
		}
	}
}
