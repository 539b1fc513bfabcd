using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class CharacterCountWrapPolicyTests
	{
		[Fact]
		public void AWordTooWideForOneLineKeepsBothOfItsPieces()
		{
			// Ten characters of 10 each in 60: six fit, four go to the next line.
			var wrapped = new CharacterCountWrapPolicy().buildWrappedStrings(new ChartRendererBaseTests.Renderer(), "abcdefghij", 60, null);
			Assert.Equal(new[] { "abcdef", "ghij" }, wrapped.lines);
		}
	}
}
