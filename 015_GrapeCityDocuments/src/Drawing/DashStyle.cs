namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Dash pattern of a line.
	/// </summary>
	public enum DashStyle
	{
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot
	}
}
