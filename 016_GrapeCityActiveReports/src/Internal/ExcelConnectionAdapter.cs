/*
 * Prepares connection strings for the Excel provider and connects a stream lookup to its
 * connection object. SetConnectionString parses the string with a DbConnectionStringBuilder, adds
 * a "key" entry when one is absent, and rebases a relative DataSource onto the report's base
 * folder through PathValidator. SetDataSourceLocator reaches the connection's ResourceLocator
 * property by reflection, so file names can be resolved through a callback from the caller.
 * Credentials, parameters and multi-value parameters are not handled: the matching flags report
 * false and those methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	internal class ExcelConnectionAdapter : IDbConnectionAdapter, IDbCommandParametersAdapter, IDbConnectionAdapterWithDataSource
	{
		private const string LicenseKey = "<EXCEL_PROVIDER_LICENSE_KEY>";

        public static readonly IDbConnectionAdapter Instance = new ExcelConnectionAdapter();

		public bool IsSetMultiValueParameterSupported => false;

		public bool IsCredentialsSupported => false;

		public bool IsSetConnectionStringSupported => true;

		public void SetMultiValueParameter(System.Data.Common.DbCommand command, string parameterName, object[] value)
		{
		}

		public void SetCredentials(System.Data.Common.DbConnection connection, LoginPasswordCredentials credentials)
		{
		}

		public void SetConnectionString(System.Data.Common.DbConnection connection, string connectionString, DbConnectionAdapterContext context)
		{
			System.Data.Common.DbConnectionStringBuilder dbConnectionStringBuilder = new System.Data.Common.DbConnectionStringBuilder();
			try
			{
				System.Data.Common.DbConnectionStringBuilder dbConnectionStringBuilder2 = dbConnectionStringBuilder;
				// A null string becomes empty before parsing. If parsing fails, the catch below
				// assigns that empty string, not null.
				if (connectionString == null)
				{
					connectionString = string.Empty;
				}
				dbConnectionStringBuilder2.ConnectionString = connectionString;
				if (!dbConnectionStringBuilder.ContainsKey("key"))
				{
					dbConnectionStringBuilder["key"] = LicenseKey;
				}
				// DataSource is rewritten only when it is relative, a local base folder exists and
				// PathValidator returns Ok. With base C:\r, "a.xlsx" becomes C:\r\a.xlsx; a path
				// that leaves the base keeps its written value.
				if (dbConnectionStringBuilder.ContainsKey("DataSource"))
				{
					string text = (string)dbConnectionStringBuilder["DataSource"];
					string localPath = context.ResourceLocator?.BaseUri?.GetLocalPath();
					if (!System.IO.Path.IsPathRooted(text) && !string.IsNullOrEmpty(localPath)
						&& PathValidator.ValidatePath(localPath, text, out var absolutePath) == PathValidator.ValidationResult.Ok)
					{
						dbConnectionStringBuilder["DataSource"] = absolutePath;
					}
				}
				connection.ConnectionString = dbConnectionStringBuilder.ConnectionString;
			}
			catch (Exception)
			{
				connection.ConnectionString = connectionString;
			}
		}

		public void SetParameters(System.Data.Common.DbCommand command, IReadOnlyList<CommandParameter> queryParameters)
		{
		}

		public bool SetDataSourceLocator(System.Data.IDbConnection connection, Action<LocateDataSourceArgs> func)
		{
			// Only the Excel connection type, matched by its full name, is accepted; any other
			// type throws.
			if (!(connection.GetType().FullName == "GrapeCity.ActiveReports.Core.DataProviders.Excel.ExcelConnection"))
			{
				throw new ArgumentOutOfRangeException("connection");
			}
			PropertyInfo property = connection.GetType().GetProperty("ResourceLocator");
			if (property == null)
			{
				return false;
			}
			// Each requested name is wrapped in LocateDataSourceArgs with no parameters. The
			// callback returns the supplied Data as a Stream, or null when the caller set nothing.
			Func<string, Stream> value = (string name) =>
			{
				LocateDataSourceArgs args = new LocateDataSourceArgs(name, Array.Empty<System.Data.Common.DbParameter>());
				func(args);
				return args.HasTheDataBeenSet ? (Stream)args.Data : null;
			};
			property.SetValue(connection, value);
			return true;
		}
	}
}
