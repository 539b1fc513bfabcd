/*
 * Adapts Oracle connections: parameter names take a colon prefix, and multi-value parameters are
 * expanded into literals. Commands are switched to name binding before the base sets parameters.
 * Credentials are written as User Id and Password into the existing connection string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Oracle connection adapter
	/// </summary>
	internal sealed class OracleConnectionAdapter : DbConnectionAdapterBase
	{
		public new static readonly OracleConnectionAdapter Instance = new OracleConnectionAdapter();

		public OracleConnectionAdapter()
			: base(-1)
		{
		}

		protected override string MultivalueParameterValueToString(object[] parameterArrayValue)
		{
			return string.Join(",", parameterArrayValue.Select(ParameterValueToString));
		}

		private static string ParameterValueToString(object parameterValue)
		{
			// float, double and decimal are printed using the invariant culture, with the decimal
			// point swapped for a comma, then quoted: 1.5 gives '1,5'.
			if (IsFloatingPointType(parameterValue))
			{
				return "'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace(".", ",") + "'";
			}
			if (parameterValue is DateTime dateTime)
			{
				// DateTime becomes a TIMESTAMP literal to whole seconds. Everything else is
				// quoted, with embedded quotes doubled.
				return $"TIMESTAMP '{dateTime:yyyy-MM-dd HH:mm:ss}'";
			}
			return "'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
		}

		private static bool IsFloatingPointType(object parameterValue)
		{
			if (!(parameterValue is float) && !(parameterValue is double))
			{
				return parameterValue is decimal;
			}
			return true;
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Virtual method override can't be static.")]
		protected override string CreateParameterNamePattern(string name)
		{
			// Both "id" and ":id" produce the pattern for :id.
			return base.CreateParameterNamePattern(name.StartsWith(":") ? name : $":{name}");
		}

		public override void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials)
		{
			DbConnectionStringBuilder dbConnectionStringBuilder = new DbConnectionStringBuilder();
			dbConnectionStringBuilder.ConnectionString = connection.ConnectionString;
			dbConnectionStringBuilder["User Id"] = credentials.Login;
			dbConnectionStringBuilder["Password"] = credentials.Password;
			connection.ConnectionString = dbConnectionStringBuilder.ConnectionString;
		}

		public override bool IsCredentialsSupported => true;

		public override void SetParameters(DbCommand command, IReadOnlyList<CommandParameter> queryParameters)
		{
			// BindByName is set through reflection only when the command type has that property;
			// other command types pass through unchanged. It is set first, so it is in force when
			// the base adds the parameters.
			command.GetType().GetProperty("BindByName")?.SetValue(command, true);
			base.SetParameters(command, queryParameters);
		}
	}
}
