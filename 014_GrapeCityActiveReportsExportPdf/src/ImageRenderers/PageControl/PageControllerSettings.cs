namespace GrapeCity.ActiveReports.ImageRenderers.PageControl
{
	/// <summary>
	/// How the pages of a rendered report are cut.
	/// </summary>
	public sealed class PageControllerSettings
	{
		/// <summary>False: the report is one continuous page.</summary>
		public bool IsPaginated { get; set; } = true;
	}
}
