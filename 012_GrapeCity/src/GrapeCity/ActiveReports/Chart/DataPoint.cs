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
