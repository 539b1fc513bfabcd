namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A legend line a series renderer offers for a series.
	/// </summary>
	internal abstract class LegendItem
	{
		protected LegendItem(SeriesData data, StdLegendMarkers marker)
		{
			Data = data;
			Marker = marker;
		}

		public SeriesData Data { get; }

		public StdLegendMarkers Marker { get; }
	}
}
