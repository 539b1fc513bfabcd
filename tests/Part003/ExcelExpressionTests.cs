/*
 * Checks that parsing a marked string keeps only the text after the bracketed Excel marker as its
 * expression.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class ExcelExpressionTests
	{
		[Fact]
		public void TheExpressionIsWhatFollowsTheExcelMarker()
		{
			Assert.Equal("SUM(A1:A3)", ExcelExpression._from("[/@xlsx]SUM(A1:A3)").syntaxExpression);
		}
	}
}
