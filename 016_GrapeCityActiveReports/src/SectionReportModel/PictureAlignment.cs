namespace GrapeCity.ActiveReports.SectionReportModel
{
	/// <summary>
	/// Where a picture that is smaller than its control is placed in it.
	/// </summary>
	public enum PictureAlignment
	{
		TopLeft,
		TopRight,
		Center,
		BottomLeft,
		BottomRight
	}
}
