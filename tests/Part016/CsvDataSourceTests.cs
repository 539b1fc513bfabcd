/*
 * Writes a small CSV file to a temporary path, reads it through a CsvDataConnection built from a
 * CsvDataSource whose connection string names the file, and deletes the file in finally even if an
 * assertion fails.
 */
using System;
using System.Data;
using System.IO;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Internal;
using Xunit;

namespace Tests.Part016
{
	public class CsvDataSourceTests
	{
		[Fact]
		public void RecordsOfTheFileAreReadThroughItsConnection()
		{
			// A GUID in the name makes each run's file distinct.
			var file = Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N") + ".csv");
			File.WriteAllText(file, "Name,Qty\nAnn,2\nBob,3\n");
			try
			{
				var source = new CsvDataSource { ConnectionString = "Path=" + file };
				Assert.Equal(file, new CsvDataConnection(source).Database);
				using (IDataReader reader = new CsvDataConnection(source).CreateCommand().ExecuteReader(CommandBehavior.Default))
				{
					// The header line supplies the column names, and the second record's Qty is
					// read by position.
					Assert.Equal(new[] { "Name", "Qty" }, source.GetColumns());
					Assert.True(reader.Read());
					Assert.Equal("Ann", reader["Name"]);
					Assert.True(reader.Read());
					Assert.Equal("3", Convert.ToString(reader.GetValue(1)));
					Assert.False(reader.Read());
					// Reading through the connection leaves the source's own Field and Reader
					// null, the latter also after the reader is disposed.
					Assert.Null(source.Field("Name"));
				}
				Assert.Null(source.Reader);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
