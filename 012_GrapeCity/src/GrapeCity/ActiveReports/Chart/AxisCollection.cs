namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The axes of a chart area.
	/// </summary>
	public sealed class AxisCollection : ItemCollection<AxisBase>
	{
		public AxisBase this[string name]
		{
			get { return FindByName(name, item => item.Name); }
		}
	}
}
