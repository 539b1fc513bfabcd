using System;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using Npgsql;
using Xunit;

namespace Tests.PartEngine
{
	/// <summary>
	/// A template's own data source, read when no LocateDataSource handler gives data: files beside the template
	/// through the provider's connection adapter, and a database server through its configured provider.
	/// </summary>
	public class OwnDataSourceTests
	{
		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PartEngine", "Rows.rdlx");

		/// <summary>Rows.rdlx written into a folder of its own with the given data source and query; the detail rows' texts.</summary>
		private static string[] DetailTexts(string folder, string provider, string connectString, string commandText)
		{
			var dataSource = "<DataSources><DataSource Name=\"Data\"><ConnectionProperties><DataProvider>" + provider + "</DataProvider><ConnectString>"
				+ System.Security.SecurityElement.Escape(connectString) + "</ConnectString></ConnectionProperties></DataSource></DataSources>";
			var text = File.ReadAllText(Template).Replace("<DataSets>", dataSource + "<DataSets>")
				.Replace("<CommandText>Rows</CommandText>", "<CommandText>" + commandText + "</CommandText>");
			var path = Path.Combine(folder, "Own.rdlx");
			File.WriteAllText(path, text);
			var document = new PageDocument(new PageReport(new FileInfo(path)));
			return Texts(document.Layout[0].BodyArea).Skip(4).Take(6).ToArray();
		}

		private static System.Collections.Generic.IEnumerable<string> Texts(GrapeCity.ActiveReports.Extensibility.Layout.ILayoutArea area) =>
			area.Children.SelectMany(c => c.ReportItem is ITextBox box ? new[] { box.ContentValue } : Texts(c));

		[Theory]
		[InlineData("CSV", "Path=rows.csv", "", "rows.csv", "Name,Amount\nAnn,2\nBob,3\n")]
		[InlineData("XML", "xmldoc=rows.xml", "//Row", "rows.xml", "<Rows><Row><Name>Ann</Name><Amount>2</Amount></Row><Row><Name>Bob</Name><Amount>3</Amount></Row></Rows>")]
		public void AFileNamedRelativeToTheTemplateIsFoundBesideIt(string provider, string connectString, string commandText, string fileName, string content)
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				File.WriteAllText(Path.Combine(folder, fileName), content);
				Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, DetailTexts(folder, provider, connectString, commandText));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void APostgreSqlDataSourceIsReadThroughTheConfiguredProvider()
		{
			var connectString = "Host=localhost;Port=" + (Environment.GetEnvironmentVariable("PGPORT") ?? "5432") + ";Database=postgres;Username=postgres;Password="
				+ (Environment.GetEnvironmentVariable("PGPASSWORD") ?? "postgres");
			var table = "engine_rows_" + Guid.NewGuid().ToString("N");
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"))).FullName;
			using (var connection = new NpgsqlConnection(connectString))
			{
				connection.Open();
				using (var create = new NpgsqlCommand("CREATE TABLE " + table + " (\"Name\" text, \"Amount\" numeric)", connection))
					create.ExecuteNonQuery();
				try
				{
					foreach (var (name, amount) in new[] { ("Ann", 2m), ("Bob", 3m) })
						using (var insert = new NpgsqlCommand("INSERT INTO " + table + " VALUES (@name, @amount)", connection))
						{
							insert.Parameters.AddWithValue("name", name);
							insert.Parameters.AddWithValue("amount", amount);
							insert.ExecuteNonQuery();
						}
					var texts = DetailTexts(folder, "POSTGRESQL", connectString, "SELECT \"Name\", \"Amount\" FROM " + table + " ORDER BY \"Name\"");
					Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, texts);
				}
				finally
				{
					using (var drop = new NpgsqlCommand("DROP TABLE " + table, connection))
						drop.ExecuteNonQuery();
					Directory.Delete(folder, true);
				}
			}
		}
	}
}
