using GrapeCity.ActiveReports.Chart;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The Y values of one place (first, second, ...) of another series of the chart.
	/// </summary>
	internal sealed class SeriesIntItem : IItemCollection
	{
		private readonly Series series;
		private readonly int valueIndex;

		public SeriesIntItem(Series series, int valueIndex)
		{
			this.series = series;
			this.valueIndex = valueIndex;
		}

		public int Count => series.Points.Count;

		public object this[int index] => YValue(series, index, valueIndex);

		/// <summary>Null past the points or past the point's values.</summary>
		internal static object YValue(Series series, int index, int valueIndex)
		{
			if (index < 0 || index >= series.Points.Count)
				return null;
			double[] values = series.Points[index].YValues;
			return valueIndex < values.Length ? (object)values[valueIndex] : null;
		}
	}
}
