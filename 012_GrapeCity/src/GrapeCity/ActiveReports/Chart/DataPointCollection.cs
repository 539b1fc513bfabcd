namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The points of a series.
	/// </summary>
	public sealed class DataPointCollection : ItemCollection<DataPoint>
	{
	}
}
