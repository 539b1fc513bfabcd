/*
 * Builds the table that maps data provider names to a DbProviderFactory and an
 * IDbConnectionAdapter. Each ProviderRegistry fills itself by calling RegisterAll in its
 * constructor, and RegisterAll can fill any other DataProvidersFactory with the same entries. The
 * file, object, DataSet and testing providers use their own factory instances. The SQL Server,
 * ODBC and OLE DB factories come from System.Data helper methods. The remaining names are
 * registered with a null factory and an adapter only.
 */
using System.Runtime.CompilerServices;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Rendering.Data;

namespace GrapeCity.ActiveReports.Internal
{
	internal class ProviderRegistry : DataProvidersFactory
	{
		/// <summary>
		/// This shared registry is created with every provider registered when the type is first
		/// initialized.
		/// </summary>
		public static IDataProvidersFactory Instance = new ProviderRegistry();

		public ProviderRegistry()
		{
			RegisterAll(this);
		}

		internal static void RegisterAll(DataProvidersFactory factory)
		{
			DataProvidersFactory dataProvidersFactory = factory;
			string providerName = "CSV";
			GrapeCity.BI.Data.DataProviders.Csv.CsvDataProviderFactory instance = GrapeCity.BI.Data.DataProviders.Csv.CsvDataProviderFactory.Instance;
			CsvConnectionAdapter instance2 = CsvConnectionAdapter.Instance;
			dataProvidersFactory.Register(providerName, (System.Data.Common.DbProviderFactory)instance, (IDbConnectionAdapter)instance2);
			DataProvidersFactory dataProvidersFactory2 = factory;
			string providerName2 = "JSON";
			GrapeCity.BI.Data.DataProviders.Json.JsonDataProviderFactory instance3 = GrapeCity.BI.Data.DataProviders.Json.JsonDataProviderFactory.Instance;
			JsonConnectionAdapter instance4 = JsonConnectionAdapter.Instance;
			dataProvidersFactory2.Register(providerName2, (System.Data.Common.DbProviderFactory)instance3, (IDbConnectionAdapter)instance4);
			DataProvidersFactory dataProvidersFactory3 = factory;
			string providerName3 = "XML";
			GrapeCity.BI.Data.DataProviders.Xml.XmlDataProviderFactory instance5 = GrapeCity.BI.Data.DataProviders.Xml.XmlDataProviderFactory.Instance;
			XmlConnectionAdapter instance6 = XmlConnectionAdapter.Instance;
			dataProvidersFactory3.Register(providerName3, (System.Data.Common.DbProviderFactory)instance5, (IDbConnectionAdapter)instance6);
			// OBJECT and DATASET share DefaultConnectionAdapter.Instance instead of a
			// provider-specific adapter.
			factory.Register("OBJECT", (System.Data.Common.DbProviderFactory)GrapeCity.BI.Data.DataProviders.ObjectDataSource.ObjectDataProviderFactory.Instance, (IDbConnectionAdapter)DefaultConnectionAdapter.Instance);
			factory.Register("DATASET", (System.Data.Common.DbProviderFactory)GrapeCity.BI.Data.DataProviders.DataSet.DataSetDataProviderFactory.Instance, (IDbConnectionAdapter)DefaultConnectionAdapter.Instance);
			// TESTING is registered with a null adapter. EXCEL, SQLITE, MSSQLITE, ORACLE,
			// POSTGRESQL and MYSQL below are registered with a null factory.
			factory.Register("TESTING", (System.Data.Common.DbProviderFactory)GrapeCity.BI.Data.DataProviders.Testing.TestingDataProviderFactory.Instance, (IDbConnectionAdapter)null);
			factory.Register("EXCEL", (System.Data.Common.DbProviderFactory)null, (IDbConnectionAdapter)ExcelConnectionAdapter.Instance);
			factory.Register("SQL", GetSqlFactory(), (IDbConnectionAdapter)SqlConnectionAdapter.Instance);
			factory.Register("ODBC", GetOdbcFactory(), (IDbConnectionAdapter)OdbcConnectionAdapter.Instance);
			factory.Register("OLEDB", GetOleDbFactory(), (IDbConnectionAdapter)OleDbConnectionAdapter.Instance);
			// SQLITE and MSSQLITE share one adapter instance.
			factory.Register("SQLITE", (System.Data.Common.DbProviderFactory)null, (IDbConnectionAdapter)SqliteConnectionAdapter.Instance);
			factory.Register("MSSQLITE", (System.Data.Common.DbProviderFactory)null, (IDbConnectionAdapter)SqliteConnectionAdapter.Instance);
			factory.Register("ORACLE", (System.Data.Common.DbProviderFactory)null, (IDbConnectionAdapter)OracleConnectionAdapter.Instance);
			factory.Register("POSTGRESQL", (System.Data.Common.DbProviderFactory)null, (IDbConnectionAdapter)PostgreSqlConnectionAdapter.Instance);
			factory.Register("MYSQL", (System.Data.Common.DbProviderFactory)null, (IDbConnectionAdapter)MySqlConnectionAdapter.Instance);
		}

		/// <summary>
		/// NoInlining keeps each System.Data factory reference inside its own method. The JIT
		/// therefore resolves that provider's types when the helper is compiled, not when
		/// RegisterAll is compiled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static System.Data.Common.DbProviderFactory GetSqlFactory()
		{
			return System.Data.SqlClient.SqlClientFactory.Instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static System.Data.Common.DbProviderFactory GetOdbcFactory()
		{
			return System.Data.Odbc.OdbcFactory.Instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static System.Data.Common.DbProviderFactory GetOleDbFactory()
		{
			return System.Data.OleDb.OleDbFactory.Instance;
		}
	}
}
