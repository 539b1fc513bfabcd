namespace GrapeCity.ActiveReports.ImageRenderers.PageControl
{
	/// <summary>
	/// How the pages of a report are laid out on the printed sheets.
	/// </summary>
	public enum PrintLayoutMode
	{
		Default
	}
}
