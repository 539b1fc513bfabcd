namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	/// <summary>
	/// The legend of the colors a plot gives its points.
	/// </summary>
	public class ColorLegendSeries : LegendSeries
	{
	}
}
