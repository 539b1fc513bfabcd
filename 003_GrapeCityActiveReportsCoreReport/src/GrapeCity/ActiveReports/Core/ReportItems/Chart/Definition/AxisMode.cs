namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The coordinate system a plot is drawn in.
	/// </summary>
	public enum AxisMode
	{
		Cartesian,
		Polar,
		Radial
	}
}
