namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The kind of a plot of the legacy chart definition: a plot whose type its PlotChartType names (Legacy), or a
	/// custom plot.
	/// </summary>
	internal enum LegacyPlotKind
	{
		Custom,
		Legacy
	}
}
