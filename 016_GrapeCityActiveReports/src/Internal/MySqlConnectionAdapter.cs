/*
 * Adapts parameter naming, multi-value literals and credentials for MySQL connections on top of
 * DbConnectionAdapterBase.
 */
using System;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class MySqlConnectionAdapter : DbConnectionAdapterBase
	{
		public new static readonly MySqlConnectionAdapter Instance = new MySqlConnectionAdapter();

		public override bool IsCredentialsSupported => true;

		private MySqlConnectionAdapter()
			: base(-1)
		{
		}

		/// <summary>
		/// Uid and Pwd are written into the existing string through a generic builder, which
		/// replaces any earlier values and keeps the other entries.
		/// </summary>
		public override void SetCredentials(System.Data.Common.DbConnection connection, LoginPasswordCredentials credentials)
		{
			System.Data.Common.DbConnectionStringBuilder dbConnectionStringBuilder = new System.Data.Common.DbConnectionStringBuilder();
			dbConnectionStringBuilder.ConnectionString = connection.ConnectionString;
			dbConnectionStringBuilder["Uid"] = (object)credentials.Login;
			dbConnectionStringBuilder["Pwd"] = (object)credentials.Password;
			connection.ConnectionString = dbConnectionStringBuilder.ConnectionString;
		}

		protected override string CreateParameterNamePattern(string name)
		{
			return base.CreateParameterNamePattern(name.StartsWith("@") ? name : $"@{name}");
		}

		/// <summary>
		/// Values become literals joined by commas; for example, [1, "it's"] gives '1','it''s'.
		/// </summary>
		protected override string MultivalueParameterValueToString(object[] value)
		{
			return string.Join(",", value.Select(ParameterValueToString));
		}

		private static string ParameterValueToString(object parameterValue)
		{
			if (parameterValue is DateTime dateTime)
			{
				// DateTime becomes a TIMESTAMP literal in yyyy-MM-dd HH:mm:ss form, which drops
				// fractional seconds. Other values are quoted using the invariant culture, with
				// embedded quotes doubled.
				return $"TIMESTAMP '{dateTime:yyyy-MM-dd HH:mm:ss}'";
			}
			return "'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
		}
	}
}
