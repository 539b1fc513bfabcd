/*
 * Checks the connection adapters that fit report parameters and credentials to each database. The
 * PostgreSQL and MySQL tests connect to local servers and run the rewritten query; the SQL Server
 * and OLE DB checks only inspect command text and connection strings. Multi-value parameters are
 * inlined into the SQL as quoted literal lists, while single values stay bound parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.ReportsCore.Data.DataProviders;
using GrapeCity.ActiveReports.Rendering.DataProcessing;
using Xunit;

namespace Tests.Part016
{
	public class ConnectionAdapterTests
	{
		/// <summary>
		/// Shared by the tests: ids carries two values, one with an apostrophe to check quote
		/// doubling, and name carries null.
		/// </summary>
		private static readonly CommandParameter[] Parameters =
		{
			new CommandParameter("ids", new object[] { "1", "it's" }),
			new CommandParameter("name", null),
		};

		// The server this machine runs for the tests (.ci/run starts it); PGPORT and PGPASSWORD point elsewhere.
		private static string PostgresConnectionString =>
			"Host=localhost;Port=" + (Environment.GetEnvironmentVariable("PGPORT") ?? "5432") + ";Database=postgres";

		[Fact]
		public void PostgreSqlAdapterLogsInAndInlinesMultiValueParameters()
		{
			// The provider is resolved by its invariant name from the list given here, which names
			// the factory type by assembly-qualified string.
			var providers = new[] { new DataProviderInfo("POSTGRESQL", "Npgsql.NpgsqlFactory, Npgsql", "PostgreSQL", false) };
			var factory = DataProviderFactories.GetFactory("POSTGRESQL", providers);
			var adapter = PostgreSqlConnectionAdapter.Instance;
			using (var connection = factory.CreateConnection())
			{
				connection.ConnectionString = PostgresConnectionString;
				// Credentials are applied through the adapter before Open, so the login uses them.
				adapter.SetCredentials(connection, new LoginPasswordCredentials("postgres", Environment.GetEnvironmentVariable("PGPASSWORD") ?? "postgres"));
				connection.Open();
				var command = connection.CreateCommand();
				const string query = "select count(*) from (values ('1'), ('it''s'), ('3')) t(v) where v in (@ids) and @name::text is null";
				command.CommandText = query;
				adapter.SetParameters(command, Parameters);
				// @ids is replaced by the quoted list with the apostrophe doubled, while @name
				// stays bound; of the three rows only '1' and 'it''s' match, so the count is 2.
				Assert.Equal("select count(*) from (values ('1'), ('it''s'), ('3')) t(v) where v in ('1','it''s') and @name::text is null", command.CommandText);
				Assert.Equal(2L, command.ExecuteScalar());

				// The text is reset because the previous SetParameters call rewrote it.
				command.CommandText = query;
				// With an empty value list the test expects '{}' to be inlined, which matches no
				// row, and only name to remain as a command parameter.
				adapter.SetParameters(command, new[] { new CommandParameter("ids", new object[0]), new CommandParameter("name", null) });
				Assert.Equal("name", Assert.Single(command.Parameters.Cast<DbParameter>()).ParameterName);
				Assert.Contains("v in ('{}')", command.CommandText);
				Assert.Equal(0L, command.ExecuteScalar());
			}
		}

		// MYSQL_PORT, MYSQL_USER and MYSQL_PASSWORD point elsewhere than the MariaDB server .ci/run starts here.
		[Fact]
		public void MySqlAdapterLogsIntoMariaDbAndInlinesMultiValueParameters()
		{
			var providers = new[] { new DataProviderInfo("MYSQL", "MySqlConnector.MySqlConnectorFactory, MySqlConnector", "MySQL", false) };
			var factory = DataProviderFactories.GetFactory("MYSQL", providers);
			var adapter = MySqlConnectionAdapter.Instance;
			using (var connection = factory.CreateConnection())
			{
				connection.ConnectionString = "Server=localhost;Port=" + (Environment.GetEnvironmentVariable("MYSQL_PORT") ?? "3306");
				adapter.SetCredentials(connection, new LoginPasswordCredentials(Environment.GetEnvironmentVariable("MYSQL_USER") ?? "report", Environment.GetEnvironmentVariable("MYSQL_PASSWORD") ?? "report"));
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = "select count(*) from (select '1' v union all select 'it''s' union all select '3') t where v in (@ids) and @name is null";
				adapter.SetParameters(command, Parameters);
				Assert.Contains("v in ('1','it''s')", command.CommandText);
				// Convert.ToInt64 accepts whichever integer type the driver returns for count(*).
				Assert.Equal(2L, Convert.ToInt64(command.ExecuteScalar()));
			}
		}

		[Fact]
		public void EachServerGetsItsOwnParameterSyntaxAndCredentialKeys()
		{
			// The SQL Server adapter matches @ids regardless of case but not as the prefix of
			// @ids2, and writes N-prefixed literals.
			var command = new SqlCommand("select * from t where id in (@ids) or id in (@IDS) or id = @ids2 or name = @name");
			SqlConnectionAdapter.Instance.SetParameters(command, Parameters);
			Assert.Equal("select * from t where id in (N'1',N'it''s') or id in (N'1',N'it''s') or id = @ids2 or name = @name", command.CommandText);
			// A null parameter value is bound as DBNull.Value.
			Assert.Equal(DBNull.Value, command.Parameters["name"].Value);

			var oleDb = new SqlCommand("select * from t where a in (?) and b in (?)");
			// OLE DB uses positional ? markers, so only the first one is filled; numbers go in
			// bare, strings quoted and dates between # signs.
			OleDbConnectionAdapter.Instance.SetMultiValueParameter(oleDb, "any", new object[] { 2, "x", new DateTime(2020, 1, 2) });
			Assert.Equal("select * from t where a in (2,'x',#01/02/2020 00:00:00#) and b in (?)", oleDb.CommandText);

			var connection = new SqlConnection("Data Source=db");
			SqlConnectionAdapter.Instance.SetCredentials(connection, new LoginPasswordCredentials("me", "secret"));
			// Credentials are appended to the existing connection string as User ID and Password
			// keys.
			Assert.Equal("Data Source=db;User ID=me;Password=secret", connection.ConnectionString);
		}
	}
}
