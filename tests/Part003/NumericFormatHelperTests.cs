/*
 * Checks the default data-label format. Numbers of any numeric type, and strings holding a number,
 * get "0.##" (at most two decimals). Text, dates and null get "g".
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class NumericFormatHelperTests
	{
		[Fact]
		public void DataLabelsOfNumbersGetTwoDecimalsAndOthersTheGeneralFormat()
		{
			Assert.Equal("0.##", NumericFormatHelper.GetDefaultFormat(3));
			Assert.Equal("0.##", NumericFormatHelper.GetDefaultFormat(3.14159));
			Assert.Equal("0.##", NumericFormatHelper.GetDefaultFormat(2.5m));
			Assert.Equal("0.##", NumericFormatHelper.GetDefaultFormat("42"));
			Assert.Equal("g", NumericFormatHelper.GetDefaultFormat("North"));
			Assert.Equal("g", NumericFormatHelper.GetDefaultFormat(new System.DateTime(2020, 1, 1)));
			Assert.Equal("g", NumericFormatHelper.GetDefaultFormat(null));
		}
	}
}
