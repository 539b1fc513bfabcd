/*
 * Each test writes a copy of Rows.rdlx into a temporary folder, with a data source and a query
 * spliced into its XML, and lays it out. For every provider it compares the detail texts with the
 * same six values. The sources are CSV and XML files beside the template, an object or a DataTable
 * given by a LocateDataSource handler, a DataSet file, and tables created on PostgreSQL and
 * MariaDB servers. Every test deletes its folder in a finally block, and the server test also
 * drops its table there.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using MySqlConnector;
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
		private static string[] DetailTexts(string folder, string provider, string connectString, string commandText, object located = null)
		{
			// The provider and connect string go into a DataSources element inserted before
			// DataSets. The connect string is XML-escaped so that characters such as & or < keep
			// the file well formed. The template's CommandText of Rows is replaced by the test's
			// query.
			var dataSource = "<DataSources><DataSource Name=\"Data\"><ConnectionProperties><DataProvider>" + provider + "</DataProvider><ConnectString>"
				+ System.Security.SecurityElement.Escape(connectString) + "</ConnectString></ConnectionProperties></DataSource></DataSources>";
			var text = File.ReadAllText(Template).Replace("<DataSets>", dataSource + "<DataSets>")
				.Replace("<CommandText>Rows</CommandText>", "<CommandText>" + commandText + "</CommandText>");
			// The file sits in the test's own folder so that a relative connect string such as
			// Path=rows.csv resolves beside it.
			var path = Path.Combine(folder, "Own.rdlx");
			File.WriteAllText(path, text);
			var document = new PageDocument(new PageReport(new FileInfo(path)));
			// Without a located object no handler is attached, and the report has to read its own
			// data source.
			if (located != null)
				document.LocateDataSource += (sender, e) => e.Data = located;
			// Skip(4) passes the title, the customer line and the two column headers; Take(6)
			// keeps two rows of name and amount plus the Total label and its sum, for example 2 +
			// 3 = 5.
			return Texts(document.Layout[0].BodyArea).Skip(4).Take(6).ToArray();
		}

		/// <summary>
		/// Walks the layout tree depth first in child order: a text box gives its content value,
		/// and any other area gives the texts of its children.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<string> Texts(GrapeCity.ActiveReports.Extensibility.Layout.ILayoutArea area) =>
			area.Children.SelectMany(c => c.ReportItem is ITextBox box ? new[] { box.ContentValue } : Texts(c));

		[Theory]
		[InlineData("CSV", "Path=rows.csv", "", "rows.csv", "Name,Amount\nAnn,2\nBob,3\n")]
		[InlineData("XML", "xmldoc=rows.xml", "//Row", "rows.xml", "<Rows><Row><Name>Ann</Name><Amount>2</Amount></Row><Row><Name>Bob</Name><Amount>3</Amount></Row></Rows>")]
		public void AFileNamedRelativeToTheTemplateIsFoundBesideIt(string provider, string connectString, string commandText, string fileName, string content)
		{
			// A GUID-named folder per run keeps the written template and data files of parallel
			// runs apart.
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

		/// <summary>
		/// The query Orders names this property; each read returns a new array of the same two
		/// rows.
		/// </summary>
		public class Customer
		{
			public Row[] Orders => new[] { new Row { Name = "Ann", Amount = 2 }, new Row { Name = "Bob", Amount = 3 } };
		}

		public class Row
		{
			public string Name { get; set; }
			public int Amount { get; set; }
		}

		// The object a LocateDataSource handler gives goes to the OBJECT provider, whose query names the member holding the rows.
		[Fact]
		public void AnObjectDataSourceReadsTheMemberItsQueryNamesOfTheHandlersObject()
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, DetailTexts(folder, "OBJECT", "", "Orders", new Customer()));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		// The DataSet provider's reader lists no fields (it finds them by name): its rows are read by the data set's fields,
		// from the DataSet file the connect string names, or from the table a LocateDataSource handler gives.
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ADataSetDataSourceReadsItsTableFromItsFileOrFromTheHandler(bool fromHandler)
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				var table = new System.Data.DataTable("Rows");
				table.Columns.Add("Name", typeof(string));
				table.Columns.Add("Amount", typeof(int));
				table.Rows.Add("Ann", 2);
				table.Rows.Add("Bob", 3);
				var file = Path.Combine(folder, "rows.xml");
				// WriteSchema stores the column types with the rows, so the file reads back as a
				// table with a string Name and an int Amount.
				table.WriteXml(file, System.Data.XmlWriteMode.WriteSchema);
				// The same table serves both paths: as handler data with an empty connect string,
				// or from the XML file whose full path is the connect string.
				var texts = fromHandler ? DetailTexts(folder, "DATASET", "", "Rows", table) : DetailTexts(folder, "DATASET", file, "Rows");
				Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, texts);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		// The servers .ci/run starts here: PostgreSQL (PGPORT, PGPASSWORD) and MariaDB (MYSQL_PORT, MYSQL_USER, MYSQL_PASSWORD).
		[Theory]
		[InlineData("POSTGRESQL")]
		[InlineData("MYSQL")]
		public void ADatabaseServerDataSourceIsReadThroughTheProviderItNames(string provider)
		{
			var postgres = provider == "POSTGRESQL";
			var factory = postgres ? (DbProviderFactory)NpgsqlFactory.Instance : MySqlConnectorFactory.Instance;
			// Ports and credentials come from the environment and fall back to defaults when a
			// variable is unset.
			var connectString = postgres
				? "Host=localhost;Port=" + (Environment.GetEnvironmentVariable("PGPORT") ?? "5432") + ";Database=postgres;Username=postgres;Password=" + (Environment.GetEnvironmentVariable("PGPASSWORD") ?? "postgres")
				: "Server=localhost;Port=" + (Environment.GetEnvironmentVariable("MYSQL_PORT") ?? "3306") + ";User ID=" + (Environment.GetEnvironmentVariable("MYSQL_USER") ?? "report") + ";Password=" + (Environment.GetEnvironmentVariable("MYSQL_PASSWORD") ?? "report");
			// A GUID in the table name keeps concurrent runs apart; on MariaDB the table is
			// qualified with the engine_tests database, which is created first because the connect
			// string names no database.
			var table = (postgres ? "" : "engine_tests.") + "rows_" + Guid.NewGuid().ToString("N");
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"))).FullName;
			using (var connection = factory.CreateConnection())
			{
				connection.ConnectionString = connectString;
				connection.Open();
				// Runs one statement on the open connection, adding each name and value pair as a
				// command parameter.
				void Execute(string sql, params (string Name, object Value)[] values)
				{
					using (var command = connection.CreateCommand())
					{
						command.CommandText = sql;
						foreach (var (name, value) in values)
						{
							var parameter = command.CreateParameter();
							parameter.ParameterName = name;
							parameter.Value = value;
							command.Parameters.Add(parameter);
						}
						command.ExecuteNonQuery();
					}
				}
				if (!postgres)
					Execute("CREATE DATABASE IF NOT EXISTS engine_tests");
				Execute("CREATE TABLE " + table + " (Name varchar(20), Amount int)");
				// From here on the finally block drops the table and deletes the folder whether
				// the layout and assertion succeed or not.
				try
				{
					foreach (var (name, amount) in new[] { ("Ann", 2), ("Bob", 3) })
						Execute("INSERT INTO " + table + " VALUES (@name, @amount)", ("@name", name), ("@amount", amount));
					// ORDER BY Name fixes the row order that the expected texts rely on.
					var texts = DetailTexts(folder, provider, connectString, "SELECT Name, Amount FROM " + table + " ORDER BY Name");
					Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, texts);
				}
				finally
				{
					Execute("DROP TABLE " + table);
					Directory.Delete(folder, true);
				}
			}
		}
	}
}
