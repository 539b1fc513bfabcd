/*
 * Each test writes a copy of the engine's Rows.rdlx template, with a data source of its own, into
 * a fresh temporary folder and creates the data file there first. It then lays out the page
 * document and reads texts from the first page's body. The EXCEL and SQLITE factories come from
 * the configured provider list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.ReportsCore.Data;
using Xunit;

namespace Tests.Part017
{
	/// <summary>
	/// A template whose own data source is a file of a provider that the provider list names by type and assembly
	/// (EXCEL, SQLITE), read when the document is laid out.
	/// </summary>
	public class OwnFileDataSourceTests
	{
		private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

		/// <summary>
		/// The engine's Rows.rdlx, given the data source, laid out in a folder of its own where the data file is first
		/// made (the folder is handed to the connect string and to the maker); the detail rows' texts.
		/// </summary>
		private static string[] DetailTexts(string provider, Func<string, string> connectString, string commandText, Action<string> makeDataFile)
		{
			// A fresh folder per call keeps one test's data file and Own.rdlx apart from any
			// other's, and it is deleted with its contents whether layout ends or fails.
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "part017-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				makeDataFile(folder);
				var dataSource = "<DataSources><DataSource Name=\"Data\"><ConnectionProperties><DataProvider>" + provider
					+ "</DataProvider><ConnectString>" + connectString(folder) + "</ConnectString></ConnectionProperties></DataSource></DataSources>";
				var path = Path.Combine(folder, "Own.rdlx");
				// The data source goes in just before the DataSets element, and the template's
				// Rows command text is swapped for the given one, so the data set reads from the
				// new source.
				File.WriteAllText(path, File.ReadAllText(Path.Combine(Data, "PartEngine", "Rows.rdlx")).Replace("<DataSets>", dataSource + "<DataSets>")
					.Replace("<CommandText>Rows</CommandText>", "<CommandText>" + commandText + "</CommandText>"));
				var document = new PageDocument(new PageReport(new FileInfo(path)));
				// Skips the first four texts of the body and keeps the next six. Both tests expect
				// these as two name and amount pairs followed by the Total line, where 2 + 3 gives
				// 5.
				return Texts(document.Layout[0].BodyArea).Skip(4).Take(6).ToArray();
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// A text box gives its value and its children are not searched; any other area is searched
		/// depth first, in child order.
		/// </summary>
		private static IEnumerable<string> Texts(ILayoutArea area) =>
			area.Children.SelectMany(c => c.ReportItem is ITextBox box ? new[] { box.ContentValue } : Texts(c));

		[Fact]
		public void AWorkbookBesideTheTemplateGivesTheRowsOfTheSheetItsQueryNames()
		{
			// The connect string names the workbook without a folder, so it is expected to resolve
			// beside the template where the copy was made; the command text names the sheet.
			var texts = DetailTexts("EXCEL", folder => "DataSource=rows.xlsx", "Rows",
				folder => File.Copy(Path.Combine(Data, "Part017", "rows.xlsx"), Path.Combine(folder, "rows.xlsx")));
			Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, texts);
		}

		[Fact]
		public void ASqliteDatabaseGivesTheRowsOfTheQuery()
		{
			string ConnectString(string folder) => "Data Source=" + Path.Combine(folder, "rows.db");
			void MakeDatabase(string folder)
			{
				using (var connection = new CustomDataProvidersFactory(new ReportingConfiguration().DataProviders).GetFactory("SQLITE").CreateConnection())
				{
					connection.ConnectionString = ConnectString(folder);
					connection.Open();
					var command = connection.CreateCommand();
					command.CommandText = "CREATE TABLE Sales (Name text, Amount integer)";
					command.ExecuteNonQuery();
					command.CommandText = "INSERT INTO Sales VALUES (@name, @amount)";
					// Bob is inserted before Ann, so the ORDER BY is what puts Ann first;
					// parameters are cleared and added again for each row.
					foreach (var (name, amount) in new[] { ("Bob", 3), ("Ann", 2) })
					{
						command.Parameters.Clear();
						foreach (var (parameterName, value) in new[] { ("@name", (object)name), ("@amount", amount) })
						{
							var parameter = command.CreateParameter();
							parameter.ParameterName = parameterName;
							parameter.Value = value;
							command.Parameters.Add(parameter);
						}
						command.ExecuteNonQuery();
					}
				}
			}
			var texts = DetailTexts("SQLITE", ConnectString, "SELECT Name, Amount FROM Sales ORDER BY Name", MakeDatabase);
			Assert.Equal(new[] { "Ann", "2", "Bob", "3", "Total", "5" }, texts);
		}

		[Fact]
		public void ASheetTheWorkbookLacksIsRefused()
		{
			var factory = new CustomDataProvidersFactory(new ReportingConfiguration().DataProviders).GetFactory("EXCEL");
			using (var connection = factory.CreateConnection())
			{
				connection.ConnectionString = "DataSource=" + Path.Combine(Data, "Part017", "rows.xlsx");
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = "Orders";
				// The workbook has no Orders sheet, so opening works and the failure comes only
				// from ExecuteReader.
				Assert.Throws<ArgumentException>(() => command.ExecuteReader());
			}
		}
	}
}
