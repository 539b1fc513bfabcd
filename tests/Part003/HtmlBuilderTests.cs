/*
 * Checks that appending a style token and then a text token makes HTML that opens with a styled
 * paragraph tag, closed before the text's span begins.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class HtmlBuilderTests
	{
		[Fact]
		public void AStyledLineClosesItsParagraphTagBeforeTheText()
		{
			var builder = new HtmlBuilder();
			builder._append(new FormatToken(BaseLineItem.ElementStyleItemView, "color:red"));
			builder._append(new FormatToken(BaseLineItem.TextItemView, "Hi"));
			Assert.StartsWith("<p style=\"color:red\"><span", builder.ToHtml());
		}
	}
}
