namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// One value of each point of a series; a missing value is a null point, NaN an empty one.
	/// </summary>
	internal sealed class DataValues : ISeriesData
	{
		private readonly double?[] values;

		public DataValues(double?[] values)
		{
			this.values = values;
		}

		public double this[int index] => IsPointNull(index) ? double.NaN : values[index].Value;

		public int FirstIndex => 0;

		public int LastIndex => values.Length;

		public bool IsPointNull(int index) => index < 0 || index >= values.Length || values[index] == null;

		public bool IsPointEmpty(int index) => IsPointNull(index) || double.IsNaN(values[index].Value);

		public bool IsEmpty => values.Length == 0;
	}
}
