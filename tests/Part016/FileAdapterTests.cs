/*
 * Checks that file-based data adapters resolve a file name in a connection string against the
 * report's folder, given through a DefaultResourceLocator on a temporary directory. One test reads
 * a JSON file through the JSON provider, the other a CSV file through the provider registered in
 * ProviderRegistry; both delete their directory in finally.
 */
using System;
using System.Data.Common;
using System.IO;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.ReportsCore.Data.DataProviders;
using Xunit;

namespace Tests.Part016
{
	public class FileAdapterTests
	{
		[Fact]
		public void JsonFileNamedByTheReportIsFoundBesideItAndRead()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N")));
			try
			{
				File.WriteAllText(Path.Combine(dir.FullName, "rows.json"), "[{\"name\":\"a\",\"qty\":1},{\"name\":\"b\",\"qty\":2}]");
				var providers = new[] { new DataProviderInfo("JSON", typeof(GrapeCity.BI.Data.DataProviders.Json.JsonDataProviderFactory).AssemblyQualifiedName, "JSON", true) };
				var factory = DataProviderFactories.GetFactory("JSON", providers);
				// The trailing separator makes the URI denote the folder itself, so relative names
				// resolve inside it rather than beside it.
				var context = new DbConnectionAdapterContext(new DefaultResourceLocator(new Uri(dir.FullName + Path.DirectorySeparatorChar)));
				using (var connection = factory.CreateConnection())
				{
					// A name that leads out of the folder is left as given; only the key is
					// written as JSONDoc.
					JsonConnectionAdapter.Instance.SetConnectionString(connection, "jsondoc=../outside.json", context);
					Assert.Equal("JSONDoc=../outside.json", connection.ConnectionString);

					JsonConnectionAdapter.Instance.SetConnectionString(connection, "jsondoc=rows.json", context);
					// A name inside the folder is replaced by its full path, which Open then
					// reads.
					Assert.Equal("JSONDoc=" + Path.Combine(dir.FullName, "rows.json"), connection.ConnectionString);
					connection.Open();
					var command = connection.CreateCommand();
					// The JSONPath $[*] selects each element of the top-level array as one row.
					command.CommandText = "$[*]";
					using (var reader = command.ExecuteReader())
					{
						Assert.True(reader.Read());
						Assert.Equal("a", reader["name"]);
						Assert.True(reader.Read());
						Assert.Equal("b", reader["name"]);
						Assert.False(reader.Read());
					}
				}
			}
			finally
			{
				dir.Delete(true);
			}
		}

		[Fact]
		public void CsvFileOfTheRegisteredProviderIsFoundBesideTheReport()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N")));
			try
			{
				File.WriteAllText(Path.Combine(dir.FullName, "rows.csv"), "Name,Qty\nAnn,2\n");
				var context = new DbConnectionAdapterContext(new DefaultResourceLocator(new Uri(dir.FullName + Path.DirectorySeparatorChar)));
				// Factory and adapter come from the shared registry rather than from a provider
				// list built in the test.
				using (var connection = ProviderRegistry.Instance.GetFactory("CSV").CreateConnection())
				{
					ProviderRegistry.Instance.GetAdapter("CSV").SetConnectionString(connection, "Path=rows.csv", context);
					connection.Open();
					var command = connection.CreateCommand();
					// No command text is set; the test expects the whole file to be read with the
					// header as column names.
					using (var reader = command.ExecuteReader())
					{
						Assert.True(reader.Read());
						Assert.Equal("Ann", reader["Name"]);
						Assert.False(reader.Read());
					}
				}
			}
			finally
			{
				dir.Delete(true);
			}
		}
	}
}
