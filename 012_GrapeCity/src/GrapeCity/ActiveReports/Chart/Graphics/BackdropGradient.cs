namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// The direction of a gradient backdrop.
	/// </summary>
	public enum BackdropGradient
	{
		None,
		Horizontal,
		Vertical
	}
}
