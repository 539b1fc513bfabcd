namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A fill style of the chart engine.
	/// </summary>
	public class Backdrop
	{
	}
}
