using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using GrapeCity.ActiveReports.Printing;
using GrapeCity.ActiveReports.Win.Internal;
using Xunit;

namespace Tests.Part005
{
	// Mono's printer list is not safe to load from two threads: tests that touch printers run one at a time.
	[Collection("Printer")]
	public class PrintingTests
	{
		private static string Run(string program, string arguments)
		{
			var info = new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, UseShellExecute = false };
			using (var process = Process.Start(info))
			{
				var output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>
		/// Prints two pages to the virtual printer "PDF" (cups-pdf, see .ci/run) on landscape A4 sheets,
		/// the page settings made through PrinterExtensions, the pages counted by ProgressPrintController
		/// through PrintEventRelay. Reads the PDF back.
		/// </summary>
		[Fact]
		public void PagesPrintedToTheVirtualPrinterComeBackInOrderWithTheirOrientation()
		{
			var marker = "job" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('f', 'g'); // no "ff": pdftotext reads it as a ligature
			var pages = new[] { marker + " one", marker + " two" };
			var outFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			var before = Directory.Exists(outFolder) ? Directory.GetFiles(outFolder, "*.pdf") : new string[0];
			var printed = 0;
			using (var document = new PrintDocument())
			using (var relay = new PrintEventRelay((s, e) => printed = e.PageNumber, null))
			{
				document.PrinterSettings.PrinterName = "PDF";
				Assert.True(document.PrinterSettings.IsValid, "the virtual printer PDF is not set up");
				var controller = new ProgressPrintController(new StandardPrintController());
				relay.Attach(controller);
				document.PrintController = controller;
				var a4 = new GrapeCity.ActiveReports.Printing.PaperSize(GrapeCity.ActiveReports.Printing.PaperKind.A4, "A4", 827, 1169);
				var index = 0;
				// Mono turns the sheets of a whole job, not of one page: the job takes the first page's settings.
				document.DefaultPageSettings = new PageSettingsData(true, a4).ToGdi();
				document.PrintPage += (s, e) =>
				{
					e.Graphics.DrawString(pages[index], new Font(FontFamily.GenericSansSerif, 24), Brushes.Black, 100, 100);
					e.HasMorePages = ++index < pages.Length;
				};
				document.Print();
				relay.Detach(controller);
			}
			Assert.Equal(2, printed);

			// Other jobs may print at the same time: the job is the new PDF that holds the marker.
			string pdf = null;
			for (var wait = 0; wait < 360 && pdf == null; wait++)
			{
				Thread.Sleep(250);
				pdf = Directory.Exists(outFolder) ? Directory.GetFiles(outFolder, "*.pdf").Except(before).FirstOrDefault(f => Run("pdftotext", "\"" + f + "\" -").Contains(marker)) : null;
			}
			Assert.True(pdf != null, "no PDF from the virtual printer in " + outFolder);
			var printedPages = Run("pdftotext", "-layout \"" + pdf + "\" -").Split('\f').Where(p => p.Trim().Length > 0).ToArray();
			Assert.Equal(2, printedPages.Length);
			Assert.Contains(pages[0], printedPages[0]);
			Assert.Contains(pages[1], printedPages[1]);
			var info = Run("pdfinfo", "-f 1 -l 1 \"" + pdf + "\"");
			Assert.True(Turned(info, 1), info);
			Assert.Contains("(A4)", info);
		}

		// Whether a printed sheet shows wider than high: its size, turned by its rotation.
		private static bool Turned(string pdfInfo, int page)
		{
			var size = Regex.Match(pdfInfo, $@"Page\s+{page} size:\s+([\d.]+) x ([\d.]+)");
			var rotation = Regex.Match(pdfInfo, $@"Page\s+{page} rot:\s+(\d+)").Groups[1].Value;
			return (float.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture) > float.Parse(size.Groups[2].Value, CultureInfo.InvariantCulture)) != (rotation == "90" || rotation == "270");
		}

		private sealed class PageSettingsData : IPageSettings
		{
			public PageSettingsData(bool landscape, GrapeCity.ActiveReports.Printing.PaperSize paperSize)
			{
				Landscape = landscape;
				PaperSize = paperSize;
			}

			public bool Color => false;
			public bool Landscape { get; }
			public GrapeCity.ActiveReports.Document.Section.Margins Margins => new GrapeCity.ActiveReports.Document.Section.Margins(0.5f, 0.5f, 0.5f, 0.5f);
			public GrapeCity.ActiveReports.Printing.PaperSize PaperSize { get; }
			public GrapeCity.ActiveReports.Printing.PaperSource PaperSource => null;
		}
	}
}
