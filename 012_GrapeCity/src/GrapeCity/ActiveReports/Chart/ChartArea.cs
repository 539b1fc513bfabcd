namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A plot area of the chart, known by its name; titles and legends dock to it.
	/// </summary>
	public class ChartArea : Item, INamedComponent
	{
		public string Name { get; set; }
	}
}
