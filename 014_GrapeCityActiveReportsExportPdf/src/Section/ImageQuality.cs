namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
	/// <summary>
	/// The quality of the images in the PDF document.
	/// </summary>
	public enum ImageQuality
	{
		Lowest,
		Medium,
		Highest
	}
}
