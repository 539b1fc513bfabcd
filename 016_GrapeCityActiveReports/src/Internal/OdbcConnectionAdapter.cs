/*
 * Supplies ODBC credentials and declares multi-value parameters unsupported, on top of
 * DbConnectionAdapterBase.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class OdbcConnectionAdapter : DbConnectionAdapterBase
	{
		public new static readonly OdbcConnectionAdapter Instance = new OdbcConnectionAdapter();

		public override bool IsCredentialsSupported => true;

		public override bool IsSetMultiValueParameterSupported => false;

		public OdbcConnectionAdapter()
			: base(-1)
		{
		}

		public override void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials)
		{
			// The ODBC builder parses the current string, so Uid and Pwd replace any existing
			// entries and the rest is kept.
			DbConnectionStringBuilder dbConnectionStringBuilder = OdbcFactory.Instance.CreateConnectionStringBuilder();
			dbConnectionStringBuilder.ConnectionString = connection.ConnectionString;
			dbConnectionStringBuilder["Uid"] = (object)credentials.Login;
			dbConnectionStringBuilder["Pwd"] = (object)credentials.Password;
			connection.ConnectionString = dbConnectionStringBuilder.ConnectionString;
		}

		/// <summary>
		/// Matches the false IsSetMultiValueParameterSupported flag; reaching this method throws
		/// NotSupportedException.
		/// </summary>
		protected override string MultivalueParameterValueToString(object[] value)
		{
			throw new NotSupportedException();
		}
	}
}
