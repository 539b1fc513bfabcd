namespace GrapeCity.ActiveReports.SectionReportModel
{
	/// <summary>
	/// The line of a line, shape or box control; the values up to None are those of the section document's pen styles,
	/// and Double is drawn as two lines.
	/// </summary>
	public enum LineStyle : byte
	{
		Transparent,
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
		None,
		Double
	}
}
