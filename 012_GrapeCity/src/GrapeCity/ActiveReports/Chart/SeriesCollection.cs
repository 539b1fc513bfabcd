namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The series of a chart.
	/// </summary>
	public sealed class SeriesCollection : ItemCollection<Series>
	{
		public Series this[string name]
		{
			get { return FindByName(name, item => item.Name); }
		}
	}
}
