/*
 * Adapts PostgreSQL connections: parameter names take the @ prefix, and multi-value parameters
 * become comma-separated literals. Credentials are written as Username and Password.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// PostgreSQL connection adapter
	/// </summary>
	internal sealed class PostgreSqlConnectionAdapter : DbConnectionAdapterBase
	{
		public new static readonly PostgreSqlConnectionAdapter Instance = new PostgreSqlConnectionAdapter();

		public override bool IsCredentialsSupported => true;

		public PostgreSqlConnectionAdapter()
			: base(-1)
		{
		}

		protected override string CreateParameterNamePattern(string name)
		{
			// Both "id" and "@id" lead the base to build the pattern for @id.
			return base.CreateParameterNamePattern(name.StartsWith("@") ? name : $"@{name}");
		}

		/// <summary>
		/// Converts arrays of parameter values to format supported by Npgsql driver
		/// </summary>
		/// <param name="value">Parameter value</param>
		protected override string MultivalueParameterValueToString(object[] value)
		{
			return string.Join(",", value.Select(ParameterValueToString));
		}

		/// <summary>
		/// An empty list yields '{}', an empty array literal, instead of an empty string.
		/// </summary>
		protected override string EmptyMultivalueParameterValueToString()
		{
			return "'{}'";
		}

		private static string ParameterValueToString(object parameterValue)
		{
			// int values stay bare and DateTime becomes a TIMESTAMP literal to whole seconds.
			// Anything else is quoted using the invariant culture, with embedded quotes doubled,
			// so [1, "a"] gives 1,'a'.
			if (parameterValue.GetType().IsAssignableFrom(typeof(int)))
			{
				return Convert.ToString(parameterValue, CultureInfo.InvariantCulture);
			}
			if (parameterValue is DateTime dateTime)
			{
				return $"TIMESTAMP '{dateTime:yyyy-MM-dd HH:mm:ss}'";
			}
			return "'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
		}

		public override void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials)
		{
			// A generic builder keeps the other entries and replaces any existing Username and
			// Password.
			DbConnectionStringBuilder dbConnectionStringBuilder = new DbConnectionStringBuilder();
			dbConnectionStringBuilder.ConnectionString = connection.ConnectionString;
			dbConnectionStringBuilder["Username"] = credentials.Login;
			dbConnectionStringBuilder["Password"] = credentials.Password;
			connection.ConnectionString = dbConnectionStringBuilder.ConnectionString;
		}
	}
}
