/*
 * Checks that a global matcher keeps its last index between calls: after matching "aab" it stands
 * past the end of "b", so that search fails and the index returns to zero.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class PatternMatcherTests
	{
		[Fact]
		public void AGlobalMatcherPastTheEndOfAShorterStringFindsNothingAndStartsOver()
		{
			var matcher = new PatternMatcher("b", "g");
			Assert.True(matcher.test("aab"));
			Assert.False(matcher.test("b"));
			Assert.Equal(0, matcher.lastIndex);
			Assert.NotNull(matcher.exec("ab"));
			Assert.Null(matcher.exec("a"));
			Assert.Equal(0, matcher.lastIndex);
		}
	}
}
