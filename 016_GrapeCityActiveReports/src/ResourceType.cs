namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// The kinds of resources a report asks for, and of the texts the renderer's report items show.
	/// </summary>
	public enum ResourceType
	{
		Data,
		Document,
		Image,
		TocLicenseBanner,
		MapLicenseBanner,
		BarcodeErrorFitMessage
	}
}
