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
	/// A template whose own data source is a file of the EXCEL provider, which the provider list names by type and
	/// assembly, read beside the template when the document is laid out.
	/// </summary>
	public class OwnWorkbookDataSourceTests
	{
		private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

		/// <summary>The engine's Rows.rdlx, given the data source, laid out in a folder of its own with the data file; the detail rows' texts.</summary>
		private static string[] DetailTexts(string provider, string connectString, string commandText, string dataFile)
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "part017-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				File.Copy(dataFile, Path.Combine(folder, Path.GetFileName(dataFile)));
				var dataSource = "<DataSources><DataSource Name=\"Data\"><ConnectionProperties><DataProvider>" + provider
					+ "</DataProvider><ConnectString>" + connectString + "</ConnectString></ConnectionProperties></DataSource></DataSources>";
				var path = Path.Combine(folder, "Own.rdlx");
				File.WriteAllText(path, File.ReadAllText(Path.Combine(Data, "PartEngine", "Rows.rdlx")).Replace("<DataSets>", dataSource + "<DataSets>")
					.Replace("<CommandText>Rows</CommandText>", "<CommandText>" + commandText + "</CommandText>"));
				var document = new PageDocument(new PageReport(new FileInfo(path)));
				return Texts(document.Layout[0].BodyArea).Skip(4).Take(6).ToArray();
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		private static IEnumerable<string> Texts(ILayoutArea area) =>
			area.Children.SelectMany(c => c.ReportItem is ITextBox box ? new[] { box.ContentValue } : Texts(c));

		[Fact]
		public void AWorkbookBesideTheTemplateGivesTheRowsOfTheSheetItsQueryNames()
		{
			var texts = DetailTexts("EXCEL", "DataSource=rows.xlsx", "Rows", Path.Combine(Data, "Part017", "rows.xlsx"));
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
				Assert.Throws<ArgumentException>(() => command.ExecuteReader());
			}
		}
	}
}
