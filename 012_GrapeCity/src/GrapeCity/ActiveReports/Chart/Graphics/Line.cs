namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A line style of the chart engine.
	/// </summary>
	public class Line
	{
	}
}
