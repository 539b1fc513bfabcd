namespace GrapeCity.ActiveReports.Export.Html
{
	/// <summary>
	/// The kind of HTML output that an <see cref="HtmlOutputInfoArgs"/> stream receives. No caller
	/// names a kind yet.
	/// </summary>
	public enum HtmlOutputKind
	{
	}
}
