namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// Resolves a connection string that names one kept outside the report.
	/// </summary>
	public interface IConnectionStringProvider
	{
		string GetExternalConnectionString(string connectionString);
	}
}
