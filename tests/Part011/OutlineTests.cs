using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ReportView;
using Xunit;

namespace Tests.Part011
{
	// Templates with part 011's regions exported to PDF from the program's start (`single pdf`). The start keeps its data
	// folder in a static field, so these run in the collection of part 008's job tests, never beside them.
	[Collection("Printer")]
	public class OutlineTests
	{
		// Runs `single pdf` on a template of tests/data/Part011 with the data table as its data set; hands the PDF's bytes and text to check.
		private static void ExportPdf(string template, DataTable data, Action<byte[], string> check)
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "outline-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				data.WriteXml(Path.Combine(folder, data.TableName + ".xml"), XmlWriteMode.WriteSchema);
				var output = Path.Combine(folder, "out.pdf");
				var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part011", template);

				Assert.Equal(0, (int)typeof(ExportService).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "single", "pdf", path, output, folder } }));

				using (var process = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + output + "\" -") { RedirectStandardOutput = true, UseShellExecute = false }))
				{
					var text = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					check(File.ReadAllBytes(output), text);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void TheRowsOfALabelledTableAreOutlineEntriesUnderTheTableInThePdfTheProgramExports()
		{
			var table = new DataTable("Rows");
			table.Columns.Add("Name", typeof(string));
			table.Rows.Add("Row 1");
			table.Rows.Add("Row 2");

			ExportPdf("Outline.rdlx", table, (pdf, text) =>
			{
				var titles = System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.GetEncoding(28591).GetString(pdf), @"/Title\s*(?:<FEFF([0-9A-Fa-f]*)>|\(([^)]*)\))")
					.Cast<System.Text.RegularExpressions.Match>()
					.Select(m => m.Groups[1].Success ? System.Text.Encoding.BigEndianUnicode.GetString(Enumerable.Range(0, m.Groups[1].Value.Length / 2).Select(i => Convert.ToByte(m.Groups[1].Value.Substring(i * 2, 2), 16)).ToArray()) : m.Groups[2].Value)
					.Where(t => t.Length > 0).ToArray();
				Assert.Equal(new[] { "Title", "Lines", "Row 1", "Row 2", "Notes", "First note", "Second note" }, titles);
			});
		}

		[Fact]
		public void AGroupedTableAndTablixComeOutGroupedByValueWithTheSumsOfEachGroup()
		{
			var sales = new DataTable("Sales");
			sales.Columns.Add("Region", typeof(string));
			sales.Columns.Add("Item", typeof(string));
			sales.Columns.Add("Amount", typeof(int));
			sales.Rows.Add("North", "Apples", 1);
			sales.Rows.Add("South", "Beans", 2);
			sales.Rows.Add("North", "Cherries", 3);

			ExportPdf("Grouped.rdlx", sales, (pdf, text) =>
				Assert.Contains("Item Amount North 4 Apples 1 Cherries 3 Subtotal North 4 South 2 Beans 2 Subtotal South 2 Total 6"
					+ " Region Sold Region North 4 Apples 1 Cherries 3 Region South 2 Beans 2",
					string.Join(" ", text.Split(new[] { ' ', '\n', '\r', '\f' }, StringSplitOptions.RemoveEmptyEntries))));
		}
	}
}
