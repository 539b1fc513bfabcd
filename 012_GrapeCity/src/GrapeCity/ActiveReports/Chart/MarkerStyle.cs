namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The shape of a series' markers.
	/// </summary>
	public enum MarkerStyle
	{
		None,
		Circle,
		Square,
		Triangle,
		Diamond
	}
}
