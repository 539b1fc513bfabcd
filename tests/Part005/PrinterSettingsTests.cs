/*
 * Checks conversion of printer and page settings between the GDI types and the library's own
 * interfaces, in both directions. Values survive a round trip, and margins change units on the
 * way. Null input gives defaults toward GDI and null away from it.
 */
using System.Drawing.Printing;
using GrapeCity.ActiveReports.Printing;
using Xunit;
using PrinterSettings = System.Drawing.Printing.PrinterSettings;
using PageSettings = System.Drawing.Printing.PageSettings;

namespace Tests.Part005
{
	// Mono's printer list is not safe to load from two threads: tests that touch printers run one at a time.
	[Collection("Printer")]
	public class PrinterSettingsTests
	{
		[Fact]
		public void SettingsReadFromAPrinterComeBackTheSame()
		{
			var gdi = new PrinterSettings { PrinterName = "PDF", Copies = 2, Collate = true, Duplex = System.Drawing.Printing.Duplex.Vertical, FromPage = 2, ToPage = 3, PrintRange = PrintRange.SomePages };
			gdi.DefaultPageSettings.Landscape = true;
			gdi.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(50, 60, 70, 80);
			gdi.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Legal", 850, 1400) { RawKind = (int)System.Drawing.Printing.PaperKind.Legal };

			// GDI margins are in hundredths of an inch, so Left 50 reads as 0.5 and Bottom 80 as
			// 0.8.
			var settings = gdi.FromGdi();
			Assert.Equal(0.5f, settings.DefaultPageSettings.Margins.Left);
			Assert.Equal(0.8f, settings.DefaultPageSettings.Margins.Bottom);

			// Converting back restores hundredths, so Top 70 and Right 60 return unchanged. The
			// paper keeps its Legal kind, taken from RawKind, and its height of 1400.
			var back = settings.ToGdi();
			Assert.Equal("PDF", back.PrinterName);
			Assert.Equal(2, back.Copies);
			Assert.True(back.Collate);
			Assert.Equal(System.Drawing.Printing.Duplex.Vertical, back.Duplex);
			Assert.Equal(PrintRange.SomePages, back.PrintRange);
			Assert.Equal(3, back.ToPage);
			Assert.True(back.DefaultPageSettings.Landscape);
			Assert.Equal(70, back.DefaultPageSettings.Margins.Top);
			Assert.Equal(60, back.DefaultPageSettings.Margins.Right);
			Assert.Equal(System.Drawing.Printing.PaperKind.Legal, back.DefaultPageSettings.PaperSize.Kind);
			Assert.Equal(1400, back.DefaultPageSettings.PaperSize.Height);
		}

		[Fact]
		public void NoSettingsGiveDefaultsOneWayAndNullTheOther()
		{
			Assert.NotNull(((IPrinterSettings)null).ToGdi());
			Assert.NotNull(((IPageSettings)null).ToGdi());
			Assert.Null(((PrinterSettings)null).FromGdi());
			Assert.Null(((PageSettings)null).FromGdi());
		}
	}
}
