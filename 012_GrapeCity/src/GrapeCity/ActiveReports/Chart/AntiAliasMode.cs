namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// What a series is drawn smoothed: its graphics, its text, or both. The order matters: a
	/// group keeps the largest mode of its series.
	/// </summary>
	public enum AntiAliasMode
	{
		None,
		Graphics,
		Text,
		Both
	}
}
