namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The titles of a chart.
	/// </summary>
	public sealed class TitlesCollection : ItemCollection<Title>
	{
		public Title this[string name]
		{
			get { return FindByName(name, item => item.Name); }
		}
	}
}
