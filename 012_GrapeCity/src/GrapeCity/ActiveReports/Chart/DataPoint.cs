namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// One point of a series: its X value (a category or a number) and its Y values.
	/// </summary>
	public sealed class DataPoint : Item
	{
		private object xValue;
		private double[] yValues = new double[0];

		public DataPoint()
		{
		}

		/// <summary>A point with valueCount Y values, all 0.</summary>
		public DataPoint(int valueCount)
		{
			yValues = new double[valueCount];
		}

		public DataPoint(object xValue, double[] yValues)
		{
			this.xValue = xValue;
			this.yValues = yValues ?? new double[0];
		}

		public object XValue
		{
			get { return xValue; }
			set { xValue = value; Changed(); }
		}

		public double[] YValues
		{
			get { return yValues; }
			set { yValues = value ?? new double[0]; Changed(); }
		}
	}
}
