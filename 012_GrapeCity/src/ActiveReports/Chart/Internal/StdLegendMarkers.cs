namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The mark a legend shows for a series.
	/// </summary>
	internal enum StdLegendMarkers
	{
		Line,
		Bar,
		Area
	}
}
