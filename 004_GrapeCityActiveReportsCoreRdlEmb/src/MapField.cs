namespace GrapeCity.ActiveReports.PageReportModel
{
	/// <summary>A field of a map layer: a name and its value.</summary>
	public class MapField
	{
		public string Name { get; set; }

		public string Value { get; set; }
	}
}
