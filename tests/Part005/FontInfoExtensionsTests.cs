/*
 * Checks native font conversion: weight SemiBold and above turns bold, italic and both decorations
 * carry over, and size is kept. Weight 500 with no style or decoration gives a regular font.
 */
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Gdi;
using Xunit;

namespace Tests.Part005
{
	public class FontInfoExtensionsTests
	{
		[Fact]
		public void NativeFontTakesBoldFromSemiBoldUpAndTheDecorations()
		{
			using (var font = new FontInfo("DejaVu Sans", 12, FontStyle.Italic, FontWeight.SemiBold, FontDecoration.Underline | FontDecoration.StrikeThrough).ToNative())
			{
				Assert.Equal(12, font.Size);
				Assert.True(font.Bold && font.Italic && font.Underline && font.Strikeout);
			}
			using (var font = new FontInfo("DejaVu Sans", 12, FontStyle.Normal, (FontWeight)500, FontDecoration.None).ToNative())
				Assert.Equal(System.Drawing.FontStyle.Regular, font.Style);
		}
	}
}
