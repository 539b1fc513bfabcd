namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Reads a value by its property path (such as "a.b[0]") from a data item or view.
	/// </summary>
	internal class PropertyAccessor : DataPathNavigator
	{
		public PropertyAccessor(string path) : base(path)
		{
		}
	}
}
