/*
 * Checks paper size providers and names. The virtual provider needs no printer. It starts on
 * Letter, lists sizes named per kind with a custom form last, and reports the chosen size in
 * inches. The printer-backed provider reads its sizes from a print document's page settings.
 */
using System.Drawing.Printing;
using System.Linq;
using GrapeCity.ActiveReports.Win.Internal;
using GrapeCity.ActiveReports.Win.Printing;
using Xunit;

namespace Tests.Part005
{
	// Mono's printer list is not safe to load from two threads: tests that touch printers run one at a time.
	[Collection("Printer")]
	public class PaperSizeTests
	{
		[Fact]
		public void VirtualSizesAreNamedByKindAndTheChosenSizeGivesInches()
		{
			var provider = new VirtualPaperSizeProvider();
			Assert.Equal(8.5f, provider.PaperWidth);
			Assert.Equal(11f, provider.PaperHeight);
			Assert.Equal(PaperKind.Letter, provider.DefaultPaperSize.Kind);

			var sizes = provider.PaperSizes.Cast<PaperSize>().ToArray();
			var a4 = sizes.Single(s => s.Kind == PaperKind.A4);
			Assert.Equal("A4 Small", sizes.Single(s => s.Kind == PaperKind.A4Small).PaperName);
			// C6 envelopes read their name from the resource Envelope6.
			Assert.Equal("C6 Envelope", sizes.Single(s => s.Kind == PaperKind.C6Envelope).PaperName);
			Assert.Equal("ARCustomForm", sizes.Last().PaperName);
			Assert.Equal(PaperKind.Custom, sizes.Last().Kind);

			// A4 is 827 by 1169 hundredths of an inch, giving 8.27 by 11.69. Choosing it leaves
			// the default size at Letter.
			provider.PaperSize = a4;
			Assert.Equal(8.27f, provider.PaperWidth, 3);
			Assert.Equal(11.69f, provider.PaperHeight, 3);
			Assert.Equal(PaperKind.Letter, provider.DefaultPaperSize.Kind);
		}

		[Fact]
		public void AKindWithoutANameShowsItsEnumName()
		{
			// A kind with no resource name falls back to its enum name, split into words at
			// capitals.
			var resolver = new PaperSizeNameResolver();
			Assert.Equal("Custom", resolver.ResolvePaperName(PaperKind.Custom));
			Assert.Equal("Letter Rotated", resolver.ResolvePaperName(PaperKind.LetterRotated));
		}

		[Fact]
		public void APrinterGivesItsPaperInInchesAndASizeSetLaterIsReadAgain()
		{
			using (var document = new PrintDocument())
			{
				document.PrinterSettings.PrinterName = "PDF";
				var provider = new PrintDocumentPaperSizeProvider(document);
				var paper = document.DefaultPageSettings.PaperSize;
				// The document keeps sizes in hundredths of an inch, which the provider divides by
				// 100.
				Assert.Equal(paper.Width / 100f, provider.PaperWidth);
				Assert.Equal(paper.Height / 100f, provider.PaperHeight);

				// A size set later is read again from the document.
				provider.PaperSize = new DDPaperSize(PaperKind.Legal, "Legal", 850, 1400);
				Assert.Equal(8.5f, provider.PaperWidth);
				Assert.Equal(14f, provider.PaperHeight);
				Assert.Equal(PaperKind.Legal, provider.PaperSize.Kind);
			}
		}
	}
}
