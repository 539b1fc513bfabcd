/*
 * Checks number parsing for chart data: a leading number is read past trailing text such as px,
 * and text that is not a number gives NaN.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class DoubleHelperTests
	{
		[Fact]
		public void DataValuesAreReadAsNumbersFromTheirLeadingDigits()
		{
			Assert.Equal(12.5, DoubleHelper.parseFloat("12.5px"));
			Assert.Equal(7, DoubleHelper.parseFloat("7"));
			Assert.Equal(3.25, DoubleHelper.ToNumber("3.25"));
			Assert.Equal(42, DoubleHelper.ToNumber(42));
			Assert.True(double.IsNaN(DoubleHelper.ToNumber("North")));
		}
	}
}
