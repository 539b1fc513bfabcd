namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// How a line is dashed; None draws no line.
	/// </summary>
	public enum LineStyle
	{
		None,
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot
	}
}
