namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A legend line with one of the standard marks.
	/// </summary>
	internal sealed class StandardLegendItem : LegendItem
	{
		public StandardLegendItem(SeriesData data, StdLegendMarkers marker)
			: base(data, marker)
		{
		}
	}
}
