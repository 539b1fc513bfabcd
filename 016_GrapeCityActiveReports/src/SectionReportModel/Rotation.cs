namespace GrapeCity.ActiveReports.SectionReportModel
{
	/// <summary>
	/// The rotation of a control's content, clockwise.
	/// </summary>
	public enum Rotation
	{
		None,
		Rotate90Degrees,
		Rotate180Degrees,
		Rotate270Degrees
	}
}
