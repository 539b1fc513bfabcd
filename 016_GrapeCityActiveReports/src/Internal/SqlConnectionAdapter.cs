/*
 * Adapts SQL Server connections: parameter names take the @ prefix, and multi-value parameters
 * become Unicode string literals. Credentials are set through the SqlClient connection string
 * builder.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Sql Server connection adapter
	/// </summary>
	internal sealed class SqlConnectionAdapter : DbConnectionAdapterBase
	{
		public new static readonly SqlConnectionAdapter Instance = new SqlConnectionAdapter();

		public SqlConnectionAdapter()
			: base(-1)
		{
		}

		protected override string MultivalueParameterValueToString(object[] parameterArrayValue)
		{
			// Every value, numbers included, becomes an N-prefixed quoted literal with quotes
			// doubled: [5, "a'b"] gives N'5',N'a''b'.
			return string.Join(",", parameterArrayValue.Select((object parameterValue) => "N'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'"));
		}

		/// <summary>
		/// Muster to find query parameters.
		/// The name is prefixed with the '@' symbol unless it already starts with it.
		/// </summary>
		/// <param name="name">Parameter name</param>
		/// <returns>Regex pattern</returns>
		protected override string CreateParameterNamePattern(string name)
		{
			return base.CreateParameterNamePattern(name.StartsWith("@") ? name : $"@{name}");
		}

		public override void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials)
		{
			// The SqlClient builder parses the current string, so user id and password replace any
			// earlier values and the other keywords are kept.
			DbConnectionStringBuilder dbConnectionStringBuilder = SqlClientFactory.Instance.CreateConnectionStringBuilder();
			dbConnectionStringBuilder.ConnectionString = connection.ConnectionString;
			dbConnectionStringBuilder["user id"] = credentials.Login;
			dbConnectionStringBuilder["password"] = credentials.Password;
			connection.ConnectionString = dbConnectionStringBuilder.ConnectionString;
		}

		public override bool IsCredentialsSupported => true;
	}
}
