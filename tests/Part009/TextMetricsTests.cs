/*
 * Uses a text metrics provider with no font collection. It checks that a 10-point font's baseline
 * lies between 1 and its line spacing, and that doubling the size doubles the baseline to one
 * decimal place.
 */
using GrapeCity.ActiveReports.Drawing;
using Xunit;

namespace Tests.Part009
{
	public class TextMetricsTests
	{
		[Fact]
		public void BaselineOfAFontGrowsWithItsSize()
		{
			var metrics = new TextMetricsProvider(null);
			var small = metrics.GetFontMetrics(new FontInfo("Arial", 10, FontStyle.Normal, FontWeight.Normal, FontDecoration.None));
			var large = metrics.GetFontMetrics(new FontInfo("Arial", 20, FontStyle.Normal, FontWeight.Normal, FontDecoration.None));
			Assert.InRange(small.BaseLine, 1f, small.LineSpacing);
			Assert.Equal(2 * small.BaseLine, large.BaseLine, 1);
		}
	}
}
