using System.Data.Common;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// Adapts a provider's connection to what the report asks of it: credentials and a connection string.
	/// </summary>
	public interface IDbConnectionAdapter
	{
		bool IsCredentialsSupported { get; }

		void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials);

		bool IsSetConnectionStringSupported { get; }

		void SetConnectionString(DbConnection connection, string connectionString, DbConnectionAdapterContext context);
	}
}
