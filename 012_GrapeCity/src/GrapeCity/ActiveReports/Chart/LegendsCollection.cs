namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The legends of a chart.
	/// </summary>
	public sealed class LegendsCollection : ItemCollection<Legend>
	{
		public Legend this[string name]
		{
			get { return FindByName(name, item => item.Name); }
		}
	}
}
