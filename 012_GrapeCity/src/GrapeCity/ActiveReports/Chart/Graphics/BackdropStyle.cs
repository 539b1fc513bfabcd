namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// How a backdrop fills.
	/// </summary>
	public enum BackdropStyle
	{
		Solid,
		Gradient
	}
}
