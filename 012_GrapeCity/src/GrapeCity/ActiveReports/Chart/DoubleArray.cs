namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The Y values of a point, as an array of doubles.
	/// </summary>
	public sealed class DoubleArray
	{
		private readonly double[] values;

		public DoubleArray(double[] values)
		{
			this.values = values ?? new double[0];
		}

		public int Length
		{
			get { return values.Length; }
		}

		public double this[int index]
		{
			get { return values[index]; }
			set { values[index] = value; }
		}

		public static implicit operator double[](DoubleArray array)
		{
			return array == null ? null : array.values;
		}
	}
}
