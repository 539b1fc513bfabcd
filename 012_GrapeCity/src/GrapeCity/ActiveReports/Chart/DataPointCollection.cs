namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The points of a series.
	/// </summary>
	public sealed class DataPointCollection : ItemCollection<DataPoint>
	{
		/// <summary>Adds a point with the given X value and Y values.</summary>
		public DataPoint AddXY(object xValue, params double[] yValues)
		{
			DataPoint point = new DataPoint(xValue, yValues);
			Add(point);
			return point;
		}
	}
}
