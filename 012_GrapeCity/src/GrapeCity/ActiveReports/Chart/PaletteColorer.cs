namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Colors items from a chart's palette; held by the custom properties of an item.
	/// </summary>
	internal sealed class PaletteColorer
	{
	}
}
