namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The plot areas of a chart.
	/// </summary>
	public sealed class ChartAreasCollection : ItemCollection<ChartArea>
	{
		public ChartArea this[string name]
		{
			get { return FindByName(name, item => item.Name); }
		}
	}
}
