using GrapeCity.ActiveReports.Chart;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The first Y values of another series of the chart.
	/// </summary>
	internal sealed class SeriesRefItem : IItemCollection
	{
		private readonly Series series;

		public SeriesRefItem(Series series)
		{
			this.series = series;
		}

		public int Count => series.Points.Count;

		public object this[int index] => SeriesIntItem.YValue(series, index, 0);
	}
}
