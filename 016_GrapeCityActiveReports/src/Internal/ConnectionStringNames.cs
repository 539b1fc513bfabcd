using System.Configuration;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Connection strings kept by name in the application's configuration file.
	/// </summary>
	internal static class ConnectionStringNames
	{
		/// <summary>
		/// Gets the connection string stored under the name, or null when there is none.
		/// </summary>
		public static string GetConnectionString(string name)
		{
			return string.IsNullOrEmpty(name) ? null : ConfigurationManager.ConnectionStrings[name]?.ConnectionString;
		}
	}
}
