/*
 * Checks that scaling a pixel size by 2 doubles the number and keeps the px unit.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class StyleBuilderTests
	{
		[Fact]
		public void AScaledSizeKeepsItsUnit()
		{
			Assert.Equal("24px", StyleBuilder._scaleVisualValue("12px", 2));
		}
	}
}
