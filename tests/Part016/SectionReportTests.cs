/*
 * Runs section reports end to end: layouts are loaded from rpx files in the data/Part016 folder
 * under the test output, bound to in-memory tables or a SQLite database file, run, and checked
 * through the text lines drawn on each page. The tests cover a header, details, a footer and
 * script; grouping with sums; an output format; saving and reloading a layout; query parameter
 * markers; a VB.NET script; page breaks with page numbers; and PDF export, read back as text with
 * the external pdftotext tool.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using GrapeCity.ActiveReports.ReportsCore.Data;
using Xunit;

namespace Tests.Part016
{
	public class SectionReportTests
	{
		/// <summary>
		/// Row i has the customer Customer i and the total i × 40.5, so three rows give 40.50,
		/// 81.00 and 121.50.
		/// </summary>
		private static DataTable Orders(int count)
		{
			var table = new DataTable("Orders");
			table.Columns.Add("Customer", typeof(string));
			table.Columns.Add("Total", typeof(double));
			for (int i = 1; i <= count; i++)
				table.Rows.Add("Customer " + i, i * 40.5);
			return table;
		}

		/// <summary>
		/// The path is relative to the test binaries' folder, so the rpx file must be copied to the
		/// output; a null data argument leaves the data source to be set by the caller.
		/// </summary>
		private static SectionReport Load(DataTable data)
		{
			var report = new SectionReport();
			using (var reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, "data", "Part016", "Orders.rpx")))
				report.LoadLayout(reader);
			report.DataSource = data;
			return report;
		}

		/// <summary>
		/// Takes every line of each drawn text item on the page, in canvas order; any other canvas
		/// item is skipped.
		/// </summary>
		private static string[] Texts(Page page)
			=> page.CanvasItems.OfType<DrawText2>().SelectMany(t => t.Lines).ToArray();

		[Fact]
		public void ReportRunsIntoPagesWithHeaderDetailsFooterAndScript()
		{
			var report = Load(Orders(3));
			report.Run();
			var pages = report.Document.Pages;
			Assert.Single(pages);
			var texts = Texts(pages[0]);
			Assert.Contains("Orders of the week", texts);
			Assert.Contains("Customer 1", texts);
			// The table holds only Customer 3, so the (large) suffix comes from the layout.
			Assert.Contains("Customer 3 (large)", texts);
			// The third row's total: 3 × 40.5 = 121.50.
			Assert.Contains("121.50", texts);
			Assert.Contains("Page 1 of 1", texts);
			Assert.Contains("End of the orders", texts);
			Assert.Contains(texts, t => t.StartsWith("Evaluation"));
			// The report header text is drawn before the Total heading.
			Assert.True(Array.IndexOf(texts, "Orders of the week") < Array.IndexOf(texts, "Total"));
		}

		[Fact]
		public void GroupsSumTheirDetailsAndExpressionsComputeEachRecord()
		{
			var table = new DataTable("Orders");
			table.Columns.Add("Region", typeof(string));
			table.Columns.Add("Customer", typeof(string));
			table.Columns.Add("Total", typeof(double));
			table.Rows.Add("North", "Ann", 1.5);
			table.Rows.Add("North", "Bob", 2.0);
			table.Rows.Add("South", "Cid", 4.0);
			var report = new SectionReport();
			using (var reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, "data", "Part016", "Grouped.rpx")))
				report.LoadLayout(reader);
			report.DataSource = table;
			report.Run();
			var texts = Texts(report.Document.Pages[0]);
			// Each detail shows twice its Total (1.5 gives 3.00, 2.0 gives 4.00, 4.0 gives 8.00),
			// while each group footer sums the raw Totals: 1.5 + 2.0 = 3.50 for North and 4.00 for
			// South.
			Assert.Equal(new[] { "North", "Ann", "3.00", "Bob", "4.00", "Sum 3.50", "South", "Cid", "8.00", "Sum 4.00" },
				texts.Where(t => !t.StartsWith("Evaluation")).ToArray());
		}

		[Fact]
		public void OutputFormatWithASpacePairFormatsEachValue()
		{
			// In this format, _) leaves a space the width of a closing parenthesis, which appears
			// as a trailing space; the 25th row gives 25 × 40.5 = 1,012.50, with a thousands
			// separator.
			var report = Load(Orders(25));
			((GrapeCity.ActiveReports.SectionReportModel.TextBox)report.Sections["Detail1"].Controls["txtTotal"]).OutputFormat = "#,##0.00_)";
			report.Run();
			var texts = Texts(report.Document.Pages[0]);
			Assert.Contains("1,012.50 ", texts);
			Assert.Contains("40.50 ", texts);
		}

		[Fact]
		public void SavedLayoutLoadsAndRunsAgain()
		{
			var report = Load(Orders(1));
			var saved = new StringWriter();
			// The layout is saved to a string and loaded into a new report, so only what the saved
			// layout holds carries over.
			using (var writer = XmlWriter.Create(saved))
				report.SaveLayout(writer);
			var again = new SectionReport();
			using (var reader = XmlReader.Create(new StringReader(saved.ToString())))
				again.LoadLayout(reader);
			// The reloaded report gets a fresh table of its own.
			again.DataSource = Orders(1);
			again.Run();
			var texts = Texts(again.Document.Pages[0]);
			Assert.Contains("Orders of the week", texts);
			Assert.Contains("40.50", texts);
			Assert.Contains("Page 1 of 1", texts);
		}

		[Fact]
		public void QueryMarkersBecomeParametersAndTakeTheirValues()
		{
			var report = new SectionReport { ShowParameterUI = false };
			// Each marker between <% and %> defines a parameter, two here; Region keeps its
			// default North.
			report.Parameters.Parse("SELECT * FROM Orders WHERE Region = '<%Region|Which region?|North%>' AND Day >= '<%From|From|2024-01-05|D%>'");
			Assert.Equal(2, report.Parameters.Count);
			report.Parameters["From"].Value = "2024-02-01";
			// From's value comes back in the query with a midnight time appended.
			Assert.Equal("SELECT * FROM Orders WHERE Region = 'North' AND Day >= '2024-02-01 00:00:00'",
				ParamQuery.Build(report, "SELECT * FROM Orders WHERE Region = '<%Region%>' AND Day >= '<%From%>'", false));
			// A marker with no closing %> makes the next build throw, even for a query with no
			// markers.
			report.Parameters.Parse("SELECT '<%Open");
			Assert.Throws<ReportDataException>(() => ParamQuery.Build(report, "SELECT 1", false));
		}

		/// <summary>
		/// Opens connections through the provider registered as SQLITE in the default data provider
		/// configuration, using the source's connection string.
		/// </summary>
		private class SqliteSource : DbDataSource
		{
			public override IDbConnection CreateConnection()
			{
				var connection = new CustomDataProvidersFactory(new ReportingConfiguration().DataProviders).GetFactory("SQLITE").CreateConnection();
				connection.ConnectionString = ConnectionString;
				return connection;
			}
		}

		[Fact]
		public void AQueryParameterValueWithAQuoteIsTakenAsData()
		{
			// A unique temporary file keeps runs apart.
			var file = Path.Combine(Path.GetTempPath(), "orders-" + Guid.NewGuid().ToString("N") + ".db");
			var source = new SqliteSource { ConnectionString = "Data Source=" + file, SQL = "SELECT Customer, Total FROM Orders WHERE Customer = '<%Customer%>'" };
			using (var connection = source.CreateConnection())
			{
				connection.Open();
				var command = connection.CreateCommand();
				// The doubled quote stores the name O'Brien.
				command.CommandText = "CREATE TABLE Orders (Customer text, Total real); INSERT INTO Orders VALUES ('O''Brien', 40.5), ('Ann', 12)";
				command.ExecuteNonQuery();
			}
			var report = Load(null);
			report.ShowParameterUI = false;
			report.DataSource = source;
			// The value's quote must not end the quoted text in the query: only O'Brien's row
			// should be read, and Ann's should not.
			report.Parameters["Customer"].Value = "O'Brien";
			report.Run();
			// The database file is deleted after the run and before the asserts; if Run throws,
			// the file stays behind.
			File.Delete(file);
			var texts = Texts(report.Document.Pages[0]);
			Assert.Contains("O'Brien", texts);
			Assert.DoesNotContain("Ann", texts);
		}

		[Fact]
		public void VisualBasicScriptRuns()
		{
			var report = Load(Orders(2));
			report.ScriptLanguage = "VB.NET";
			// The footer's format handler reads the Customer field, which by then holds the last
			// row, Customer 2.
			report.Script = "Public Sub ReportFooter1_Format()\n    EndNote.Text = \"Orders: \" & rpt.Fields(\"Customer\").Value\nEnd Sub\n";
			report.Run();
			Assert.Contains("Orders: Customer 2", Texts(report.Document.Pages[0]));
		}

		[Fact]
		public void DetailsGoOnToNextPagesEachWithItsNumberAndExportToPdf()
		{
			// Eighty rows take more than one page.
			var report = Load(Orders(80));
			report.Run();
			var pages = report.Document.Pages;
			Assert.True(pages.Count >= 2);
			// The report header appears only on the first page, while the Customer heading repeats
			// on the later pages.
			Assert.DoesNotContain("Orders of the week", Texts(pages[1]));
			Assert.Contains("Customer", Texts(pages[1]));
			Assert.Contains("Page 2 of " + pages.Count, Texts(pages[1]));
			Assert.Contains("End of the orders", Texts(pages[pages.Count - 1]));
			// Detail lines start with Customer and a space, and the heading does not, so each of
			// the 80 rows is counted once across all pages.
			Assert.Equal(80, pages.Sum(p => Texts(p).Count(t => t.StartsWith("Customer "))));

			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
			using (var export = new PdfExport())
				export.Export(report.Document, file);
			string text;
			// pdftotext must be on the path; the - argument sends the text to standard output,
			// which is read to the end before waiting so a full pipe cannot stall the process.
			using (var process = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { RedirectStandardOutput = true, UseShellExecute = false }))
			{
				text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
			}
			File.Delete(file);
			Assert.Contains("Orders of the week", text);
			// The last row's customer with the layout's suffix.
			Assert.Contains("Customer 80 (large)", text);
			Assert.Contains("Page 2", text);
			Assert.Contains("Evaluation", text);
		}
	}
}
