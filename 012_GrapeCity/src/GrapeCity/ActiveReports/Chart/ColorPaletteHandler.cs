namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Follows changes of a chart's palette; held by the custom properties of an item.
	/// </summary>
	internal sealed class ColorPaletteHandler
	{
	}
}
