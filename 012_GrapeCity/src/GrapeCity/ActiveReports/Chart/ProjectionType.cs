namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// How an area's depth is projected on the view.
	/// </summary>
	public enum ProjectionType
	{
		Ortogonal,
		Perspective
	}
}
