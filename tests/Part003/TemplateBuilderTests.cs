/*
 * Checks that building a colors template puts a quoted dot and a comma in front of each token with
 * parenthesized content: a(1) b(2) becomes ".",a(1) ".",b(2).
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class TemplateBuilderTests
	{
		[Fact]
		public void EveryBorderedTokenOfAColorsTemplateIsFixed()
		{
			var expression = (ExpressionBase)TemplateBuilder._defaultBuilder().build("colors: a(1) b(2)");

			Assert.Equal("colors: \".\",a(1) \".\",b(2)", expression._expression);
		}
	}
}
