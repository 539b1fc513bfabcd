namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// A data source that a section report reads itself, from a file or a database (XML, CSV, JSON, SQL).
	/// </summary>
	public abstract class PageDataSource
	{
	}
}
