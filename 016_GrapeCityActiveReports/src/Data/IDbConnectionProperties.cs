namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// The connection of a data source whose credentials the host is asked for.
	/// </summary>
	public interface IDbConnectionProperties
	{
		string ProviderName { get; }

		string ConnectionString { get; }

		/// <summary>
		/// Sets the user name and password; returns the connection string to use.
		/// </summary>
		string SetCredentials(string userName, string password);
	}
}
