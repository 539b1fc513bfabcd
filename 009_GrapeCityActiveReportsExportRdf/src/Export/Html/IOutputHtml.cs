namespace GrapeCity.ActiveReports.Export.Html
{
	/// <summary>
	/// Receives the files of an HTML export.
	/// </summary>
	public interface IOutputHtml
	{
	}
}
