/*
 * Checks conversion of a font description into a native GDI font, and the print progress relay.
 * Pages ended on the watched controller reach the relay until it is disposed. SyncEvents copies
 * page progress to the source, but not aborts.
 */
using System.Drawing.Printing;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Gdi;
using GrapeCity.ActiveReports.Printing;
using GrapeCity.ActiveReports.Win.Internal;
using Xunit;
using GdiFontStyle = System.Drawing.FontStyle;

namespace Tests.Part005
{
	public class FontAndProgressTests
	{
		[Fact]
		public void AFontTakesItsWeightSlantAndDecorationAsOneNativeStyle()
		{
			// SemiBold counts as bold, and each decoration flag maps to its own native style bit.
			using (var font = new FontInfo("DejaVu Sans", 12, FontStyle.Italic, FontWeight.SemiBold, FontDecoration.Underline | FontDecoration.StrikeThrough).ToNative())
			{
				Assert.Equal(GdiFontStyle.Bold | GdiFontStyle.Italic | GdiFontStyle.Underline | GdiFontStyle.Strikeout, font.Style);
				Assert.Equal(12, font.Size);
			}
			using (var font = new FontInfo("DejaVu Sans", 10, FontStyle.Normal, FontWeight.Normal, FontDecoration.None).ToNative())
				Assert.Equal(GdiFontStyle.Regular, font.Style);
		}

		/// <summary>
		/// A controller with no overrides, so the progress controllers wrap it without printing
		/// anything.
		/// </summary>
		private sealed class QuietController : PrintController
		{
		}

		[Fact]
		public void TheRelayForwardsPagesUntilDisposedAndSyncCopiesOnlyProgress()
		{
			var source = new ProgressPrintController(new QuietController());
			var destination = new ProgressPrintController(new QuietController());
			int forwarded = 0, aborted = 0, copied = 0;
			source.PrintingProgress += (s, e) => copied = e.PageNumber;
			source.PrintAborted += (s, e) => aborted++;
			var relay = new PrintEventRelay((s, e) => forwarded = e.PageNumber, (s, e) => aborted++);
			relay.Attach(destination);
			relay.SyncEvents(source, destination);

			destination.OnStartPrint(null, new PrintEventArgs());
			destination.OnEndPage(null, null);
			destination.OnEndPage(null, null);
			Assert.Equal(2, forwarded);
			Assert.Equal(2, copied);
			// A cancelled end of print is reported as one abort, through the relay and not through
			// the synced source.
			destination.OnEndPrint(null, new PrintEventArgs { Cancel = true });
			Assert.Equal(1, aborted);

			// After disposal the relay receives no more pages, yet the sync set up earlier still
			// copies page 3 to the source.
			relay.Dispose();
			destination.OnEndPage(null, null);
			Assert.Equal(2, forwarded);
			Assert.Equal(3, copied);
		}
	}
}
