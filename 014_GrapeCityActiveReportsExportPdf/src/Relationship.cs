namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
	/// How an attached file relates to the PDF document.
	/// </summary>
	public enum Relationship
	{
		Unspecified,
		Source,
		Data,
		Alternative,
		Supplement
	}
}
