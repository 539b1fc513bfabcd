namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A text style of the chart engine.
	/// </summary>
	public class TextStyle
	{
	}
}
