/*
 * Builds an HTML string by appending markup as calls arrive. Line calls add div tags, style items
 * open a paragraph with an encoded style attribute, and text items become encoded spans. ToHtml
 * returns everything appended so far.
 */
using System.Net;
using GrapeCity.ActiveReports.Core.Export.Html.Internal;
using GrapeCity.ActiveReports.Core.Export.Extends.Processing.Document;
using GrapeCity.ActiveReports.Core.Export.Text.Page;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HtmlBuilder
	{
		private string _htmlPage = "";

		public void _startLine() => _htmlPage += "<div>";

		public void _endLine() => _htmlPage += "</div>";

		public void _append(ITypedValue item)
		{
			// Items of any other type add nothing.
			if (item.Type == BaseLineItem.ElementStyleItemView)
				_htmlPage += $@"<p style=""{WebUtility.HtmlEncode(item.value)}"">";
			else
			if (item.Type == BaseLineItem.TextItemView)
				_htmlPage += AddText(item.value);
		}

    private string AddText(string s)
    {
		// The same encoded text is used for both the tooltip and the visible content of the span.
		var encoded = WebUtility.HtmlEncode(s);
		return $@"<span title=""{ encoded }"" style=""word-wrap:break-word; font-style:normal;white-space:nowrap;display:inline-block;"">{ encoded }</span>";
    }

    public string ToHtml() => _htmlPage;
	}
}
