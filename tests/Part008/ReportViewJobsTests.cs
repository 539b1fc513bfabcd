/*
 * Runs the ReportView program end to end by invoking its assembly's entry point with command
 * arguments, then reads the PDF, xlsx or printed output back with pdftotext, pdfinfo and the Open
 * XML SDK. Tests make temporary folders that Dispose deletes, write data folders as DataTable XML
 * and build changed copies of Rows.rdlx by plain text replacement. Settings go through the
 * ConfigurationService singleton before a run: the constructor resets them for each test and
 * StartWith sets others. Print tests poll a virtual printer's output folder for a new PDF holding
 * a unique marker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using ReportView;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Tests.Part008
{
	/// <summary>
	/// The program's jobs, each run through its start (the typed commands) on Rows.rdlx (a title, a text box with
	/// the parameter Customer, a table over the data set Rows, "Page n of N" in the page footer); the output is
	/// read back.
	/// </summary>
	[Collection("Printer")]
	public class ReportViewJobsTests : IDisposable
	{
		/// <summary>
		/// Every folder made by NewFolder, deleted with its contents when xUnit disposes the class
		/// after each test.
		/// </summary>
		private readonly List<string> _folders = new List<string>();

		// Each job runs with the settings of a first run (1 cm margins) unless its test gives others.
		public ReportViewJobsTests() => ConfigurationService.Instance.UpdateSettings(new ReportSetting(false, false, "", "", 1, 1, 1, 1, false, false));

		public void Dispose() => _folders.ForEach(f => Directory.Delete(f, true));

		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PartEngine", "Rows.rdlx");

		/// <summary>
		/// Calls Main through reflection, so an exception inside comes out wrapped in
		/// TargetInvocationException; the returned exit code is 0 on success in these tests.
		/// </summary>
		private static int Start(params string[] args) => (int)typeof(ExportService).Assembly.EntryPoint.Invoke(null, new object[] { args });

		private string NewFolder()
		{
			// The GUID in N format keeps each test's folder separate.
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rv-" + Guid.NewGuid().ToString("N"))).FullName;
			_folders.Add(folder);
			return folder;
		}

		/// <summary>A data folder whose Rows.xml holds the rows "Row 1".."Row n" with the amounts 10, 20, ...</summary>
		private string DataFolder(int rows)
		{
			var folder = NewFolder();
			var table = new DataTable("Rows");
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Amount", typeof(decimal));
			for (var i = 1; i <= rows; i++)
				table.Rows.Add("Row " + i, i * 10m);
			// WriteSchema stores the column types with the rows, so Amount reads back as decimal.
			table.WriteXml(Path.Combine(folder, "Rows.xml"), XmlWriteMode.WriteSchema);
			return folder;
		}

		/// <summary>A copy of Rows.rdlx under another name, titled with the given text.</summary>
		private static string CopyOfTemplate(string folder, string name, string title)
		{
			var path = Path.Combine(folder, name + ".rdlx");
			// The title changes only where the template holds exactly <Value>Sales list</Value>.
			File.WriteAllText(path, File.ReadAllText(Template).Replace("<Value>Sales list</Value>", "<Value>" + title + "</Value>"));
			return path;
		}

		private static string Run(string tool, string arguments)
		{
			// Redirecting output needs UseShellExecute false; the whole output is read before
			// WaitForExit so the tool cannot stall on a full pipe.
			using (var process = Process.Start(new ProcessStartInfo(tool, arguments) { RedirectStandardOutput = true, UseShellExecute = false }))
			{
				var output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>
		/// pdftotext separates pages with form feeds; blank pieces, such as the one after the last
		/// feed, are dropped so the count matches the pages, and -layout keeps columns apart with
		/// runs of spaces.
		/// </summary>
		private static string[] PdfPages(string file) => Run("pdftotext", "-layout \"" + file + "\" -").Split('\f').Where(p => p.Trim().Length > 0).ToArray();

		private static string[] Lines(string text) => text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();

		/// <summary>The titles of a PDF's outline entries (written uncompressed, in UTF-16 hex or as plain strings).</summary>
		private static string[] Bookmarks(string file) =>
			System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(file)), @"/Title\s*(?:<FEFF([0-9A-Fa-f]*)>|\(([^)]*)\))")
				.Cast<System.Text.RegularExpressions.Match>()
				.Select(m => m.Groups[1].Success ? System.Text.Encoding.BigEndianUnicode.GetString(Enumerable.Range(0, m.Groups[1].Value.Length / 2).Select(i => Convert.ToByte(m.Groups[1].Value.Substring(i * 2, 2), 16)).ToArray()) : m.Groups[2].Value)
				.Where(t => t.Length > 0).ToArray();

		/// <summary>The texts of each sheet's cells, row by row.</summary>
		private static Dictionary<string, string[]> Sheets(string file)
		{
			using (var document = SpreadsheetDocument.Open(file, false))
			{
				var workbook = document.WorkbookPart;
				// A workbook without a shared strings part gets an empty table, so only cells with
				// direct values are read.
				var strings = workbook.SharedStringTablePart?.SharedStringTable.Elements<S.SharedStringItem>().Select(s => s.InnerText).ToArray() ?? new string[0];
				return workbook.Workbook.Descendants<S.Sheet>().ToDictionary(s => s.Name.Value, s =>
					((WorksheetPart)workbook.GetPartById(s.Id)).Worksheet.Descendants<S.Cell>()
						.Select(c => c.DataType?.Value == S.CellValues.SharedString ? strings[int.Parse(c.CellValue.Text)] : c.CellValue?.Text ?? c.InnerText)
						.Where(t => !string.IsNullOrEmpty(t)).ToArray());
			}
		}

		[Fact]
		public void SinglePdfShowsTheTitleTheParameterAndTheRowsInOrderAndBreaksLongDataOverPages()
		{
			var output = Path.Combine(NewFolder(), "out.pdf");
			// Arguments for single: output format, template, output path, data folder.
			Assert.Equal(0, Start("single", "pdf", Template, output, DataFolder(3)));
			var lines = Lines(string.Join("\n", PdfPages(output)));
			Assert.Equal(new[] { "Sales list", "Customer: ACME" }, lines.Where(l => l == "Sales list" || l.StartsWith("Customer")).ToArray());
			// With -layout a row's name and amount are split by two or more spaces, so the first
			// piece is the name.
			Assert.Equal(new[] { "Row 1", "Row 2", "Row 3" }, lines.Where(l => l.StartsWith("Row ")).Select(l => l.Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries)[0]).ToArray());

			// Sixty rows overflow one page, and each page's footer must show its own number over
			// the true total.
			Assert.Equal(0, Start("single", "pdf", Template, output, DataFolder(60)));
			var pages = PdfPages(output);
			Assert.True(pages.Length > 1);
			for (var i = 0; i < pages.Length; i++)
				Assert.Contains("Page " + (i + 1) + " of " + pages.Length, pages[i]);
			Assert.Equal(Enumerable.Range(1, 60).Select(i => "Row " + i), Lines(string.Join("\n", pages)).Where(l => l.StartsWith("Row ")).Select(l => l.Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries)[0]));
		}

		[Fact]
		public void SingleExcelHoldsTheRowsAndAMissingDataFileBindsAnEmptyTable()
		{
			var output = Path.Combine(NewFolder(), "out.xlsx");
			Assert.Equal(0, Start("single", "excel", Template, output, DataFolder(3)));
			var cells = Sheets(output).Values.Single();
			// Cells in document order: title, parameter line, header, three rows with 10, 20 and
			// 30, then the total 60 = 10 + 20 + 30.
			Assert.Equal(new[] { "Sales list", "Customer: ACME", "Name", "Amount", "Row 1", "10", "Row 2", "20", "Row 3", "30", "Total", "60" }, cells.Take(12));

			// An empty folder has no Rows.xml; the run still succeeds and the table gets no rows.
			Assert.Equal(0, Start("single", "excel", Template, output, NewFolder()));
			Assert.DoesNotContain(Sheets(output).Values.Single(), c => c.StartsWith("Row "));
		}

		[Fact]
		public void ExportReadsTheTemplatesOwnDataAndPostProcessesTheWorkbook()
		{
			var folder = NewFolder();
			// Enough rows for several pages: the workbook still holds one sheet, named after the file.
			File.WriteAllText(Path.Combine(folder, "rows.csv"), "Name,Amount\nAnn,2\nBob,3\n" + string.Concat(Enumerable.Range(3, 58).Select(i => "Row " + i + "," + i + "\n")));
			// Adds a CSV data source reading rows.csv and clears the data set's command text, so
			// this report reads its rows from its own file; export is given no data folder.
			File.WriteAllText(Path.Combine(folder, "Own.rdlx"), File.ReadAllText(Template)
				.Replace("<DataSets>", "<DataSources><DataSource Name=\"Data\"><ConnectionProperties><DataProvider>CSV</DataProvider><ConnectString>Path=rows.csv</ConnectString></ConnectionProperties></DataSource></DataSources><DataSets>")
				.Replace("<CommandText>Rows</CommandText>", "<CommandText></CommandText>"));
			var pdf = Path.Combine(folder, "out.pdf");
			// Arguments for export: output format, folder, template file name, output path.
			Assert.Equal(0, Start("export", "pdf", folder, "Own.rdlx", pdf));
			Assert.Contains("Bob", PdfPages(pdf)[0]);

			var xlsx = Path.Combine(folder, "Sales.xlsx");
			Assert.Equal(0, Start("export", "excel", folder, "Own.rdlx", xlsx));
			var sheet = Sheets(xlsx);
			// Only one sheet, named Sales after the output file, though the report runs over
			// several pages.
			Assert.Equal(new[] { "Sales" }, sheet.Keys);
			Assert.Contains("Bob", sheet["Sales"]);
			using (var document = SpreadsheetDocument.Open(xlsx, false))
			{
				var worksheet = document.WorkbookPart.WorksheetParts.Single().Worksheet;
				// FitToPage set in the sheet's page setup properties is the post-processing
				// checked here.
				Assert.True(worksheet.Descendants<S.PageSetupProperties>().Single().FitToPage.Value);
			}
		}

		[Fact]
		public void MergePdfBookmarksEachReportByNameAndMergeExcelWritesAWorkbookOrOneFileAReport()
		{
			var folder = NewFolder();
			var data = DataFolder(3);
			var second = CopyOfTemplate(folder, "Second", "Second list");
			var merged = Path.Combine(folder, "merged.pdf");
			// Arguments for merge: output format, output, data folder, then the templates in
			// order; Template is named twice.
			Assert.Equal(0, Start("merge", "pdf", merged, data, Template, second, Template));
			var pages = PdfPages(merged);
			// Three pages, one for each template with three rows.
			Assert.Equal(3, pages.Length);
			Assert.Contains("Second list", pages[1]);
			// Bookmarks are the template file names; the repeat of Rows gets the suffix 2.
			Assert.Equal(new[] { "Rows", "Second", "Rows2" }, Bookmarks(merged));
			// A template named twice is rendered again with its data.
			Assert.Contains("Row 3", pages[2]);

			var files = Directory.CreateDirectory(Path.Combine(folder, "files")).FullName;
			// excel-files writes one workbook per template into the output folder, each named
			// after its template.
			Assert.Equal(0, Start("merge", "excel-files", files, data, Template, second));
			Assert.Contains("Row 3", Sheets(Path.Combine(files, "Rows.xlsx")).Values.Single());
			Assert.Contains("Second list", Sheets(Path.Combine(files, "Second.xlsx")).Values.Single());

			Assert.Equal(0, Start("merge", "excel", files, data, Template, second));
			// excel writes one workbook named after the output folder, with a sheet per template.
			Assert.Equal(new[] { "Rows", "Second" }, Sheets(Path.Combine(files, "files.xlsx")).Keys);
		}

		[Fact]
		public void MergeExcelGivesATemplateNamedTwiceASheetEachTime()
		{
			var folder = NewFolder();
			var data = DataFolder(3);
			var second = CopyOfTemplate(folder, "Second", "Second list");
			Assert.Equal(0, Start("merge", "excel", folder, data, Template, second, Template));
			var sheets = Sheets(Path.Combine(folder, Path.GetFileName(folder) + ".xlsx"));
			// In a merged workbook the repeat gets the sheet name Rows(2), where the PDF bookmark
			// is Rows2.
			Assert.Equal(new[] { "Rows", "Second", "Rows(2)" }, sheets.Keys);
			Assert.Contains("Row 3", sheets["Rows(2)"]);
		}

		[Fact]
		public void SingleTellsOfAMissingTemplate()
		{
			var folder = NewFolder();
			// The FileNotFoundException from inside Main arrives wrapped, because Start calls it
			// through reflection.
			var failure = Assert.Throws<System.Reflection.TargetInvocationException>(() => Start("single", "pdf", Path.Combine(folder, "Missing.rdlx"), Path.Combine(folder, "out.pdf"), folder));
			Assert.IsType<FileNotFoundException>(failure.InnerException);
		}

		/// <summary>Runs the program's start with these settings in force, as ReportConfig.json gives them.</summary>
		private static int StartWith(ReportSetting settings, params string[] args)
		{
			// The settings stay in force in the singleton for every later run in the same test.
			ConfigurationService.Instance.UpdateSettings(settings);
			return Start(args);
		}

		/// <summary>A copy of Rows.rdlx whose first three parameters (no values of their own) are shown in its title.</summary>
		private static string NumberedTemplate(string folder, string name, string dataSet = "Rows")
		{
			var path = Path.Combine(folder, name + ".rdlx");
			// Adds three string parameters, makes the title show the name and their values split
			// by "|", and renames every quoted or element-text Rows to the given data set; a data
			// set the data folder lacks leaves the report without data.
			File.WriteAllText(path, File.ReadAllText(Template)
				.Replace("<ReportParameters>", "<ReportParameters>" + string.Concat(new[] { "First", "Before", "Total" }.Select(p => "<ReportParameter Name=\"" + p + "\"><DataType>String</DataType></ReportParameter>")))
				.Replace("<Value>Sales list</Value>", "<Value>=\"" + name + " \" &amp; Parameters!First.Value &amp; \"|\" &amp; Parameters!Before.Value &amp; \"|\" &amp; Parameters!Total.Value</Value>")
				.Replace("\"Rows\"", "\"" + dataSet + "\"").Replace(">Rows<", ">" + dataSet + "<"));
			return path;
		}

		[Fact]
		public void MergePdfNumbersPagesOnCountingPortraitReportsHalfAndDropsBlankReports()
		{
			var folder = NewFolder();
			var merged = Path.Combine(folder, "merged.pdf");
			// Two portrait reports of two pages each, and a third whose data set has no data.
			Assert.Equal(0, StartWith(new ReportSetting(true, true, "", "", 1, 1, 1, 1, false, false), "merge", "pdf", merged, DataFolder(60),
				NumberedTemplate(folder, "A"), NumberedTemplate(folder, "Blank", "None"), NumberedTemplate(folder, "B")));
			// Each report counts one page of its two; B starts after A's one.
			Assert.Equal(4, PdfPages(merged).Length);
			// The title lines read name, First, Before and Total: A shows 1|0|2 and B 1|1|2, and
			// the blank report adds no line, no page and no bookmark.
			Assert.Equal(new[] { "A 1|0|2", "B 1|1|2" }, Lines(string.Join("\n", PdfPages(merged))).Where(l => l.StartsWith("A ") || l.StartsWith("B")).ToArray());
			Assert.Equal(new[] { "A", "B" }, Bookmarks(merged));
		}

		private static T[] FromSheet<T>(string file, Func<S.Worksheet, IEnumerable<T>> read)
		{
			using (var document = SpreadsheetDocument.Open(file, false))
				return read(document.WorkbookPart.WorksheetParts.Single().Worksheet).ToArray();
		}

		[Fact]
		public void MergeFilesWritesAPdfAReportAndWorkbooksWithCappedMarginsAndColumnsWiderByAnEighth()
		{
			var folder = NewFolder();
			var data = DataFolder(60);
			var second = CopyOfTemplate(folder, "Second", "Second list");
			// Margins in the order top, bottom, left, right: 3 and 2 cm at top and bottom.
			var settings = new ReportSetting(false, false, "", "", 3, 2, 1, 1, false, false);
			Assert.Equal(0, StartWith(settings, "merge", "pdf-files", folder, data, Template, second));
			Assert.Contains("Sales list", PdfPages(Path.Combine(folder, "Rows.pdf"))[0]);
			Assert.Contains("Second list", PdfPages(Path.Combine(folder, "Second.pdf"))[0]);

			// Top and bottom margins of 3 and 2 cm are capped at 1 and 0.5 cm: the first page breaks where it does with those.
			var atCaps = Path.Combine(folder, "caps");
			Assert.Equal(0, StartWith(settings, "merge", "excel-files", folder, data, Template));
			Assert.Equal(0, StartWith(new ReportSetting(false, false, "", "", 1, 0.5, 1, 1, false, false), "merge", "excel-files", atCaps, data, Template));
			// Row breaks are compared by id; equal lists mean the 3 / 2 cm run breaks its pages
			// where the 1 / 0.5 cm run does.
			Assert.Equal(FromSheet(Path.Combine(atCaps, "Rows.xlsx"), s => s.Descendants<S.Break>().Select(b => b.Id.Value)), FromSheet(Path.Combine(folder, "Rows.xlsx"), s => s.Descendants<S.Break>().Select(b => b.Id.Value)));

			// The merged workbook holds the same columns narrowed by the factor 0.89644.
			Assert.Equal(0, StartWith(settings, "merge", "excel", folder, data, Template));
			var widths = FromSheet(Path.Combine(folder, "Rows.xlsx"), s => s.Descendants<S.Column>().Select(c => c.Width.Value));
			var merged = FromSheet(Path.Combine(folder, Path.GetFileName(folder) + ".xlsx"), s => s.Descendants<S.Column>().Select(c => c.Width.Value));
			Assert.Equal(merged.Length, widths.Length);
			for (var i = 0; i < widths.Length; i++)
				Assert.Equal(merged[i] / 0.89644 * 9 / 8, widths[i], 3);
		}

		/// <summary>
		/// The folder under the user's profile where the virtual printer is expected to write its
		/// jobs.
		/// </summary>
		private static readonly string Printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

		private static string[] PrintedFiles() => Directory.Exists(Printed) ? Directory.GetFiles(Printed, "*.pdf") : new string[0];

		/// <summary>The job the virtual printer wrote since <paramref name="before"/> that holds the marker; other jobs may print at the same time.</summary>
		private static string PrintedJob(string marker, string[] before)
		{
			string job = null;
			// Polls every half second, up to 180 times (90 seconds), looking only at PDFs that
			// were not there before; a new file without the marker belongs to another job.
			for (var i = 0; i < 180 && job == null; i++)
			{
				Thread.Sleep(500);
				job = PrintedFiles().Except(before).FirstOrDefault(f => Run("pdftotext", "\"" + f + "\" -").Contains(marker));
			}
			Assert.NotNull(job);
			return job;
		}

		/// <summary>Whether each printed sheet shows wider than high: its size, turned by its rotation.</summary>
		private static bool[] Wide(string job) =>
			System.Text.RegularExpressions.Regex.Matches(Run("pdfinfo", "-f 1 -l 99 \"" + job + "\""), @"size:\s+([\d.]+) x ([\d.]+).*\n.*rot:\s+(\d+)")
				.Cast<System.Text.RegularExpressions.Match>()
				.Select(m => (double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture)) != (m.Groups[3].Value == "90" || m.Groups[3].Value == "270")).ToArray();

		[Fact]
		public void SinglePrintPrintsThePagesInOrderAndExportPrintsAWidePageLandscape()
		{
			var marker = "job" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('f', 'g'); // no "ff": pdftotext reads it as a ligature
			var folder = NewFolder();
			var before = PrintedFiles();
			Assert.Equal(0, Start("single", "print", CopyOfTemplate(folder, "Long", marker + " long"), Path.Combine(folder, "unused"), DataFolder(60)));
			var job = PrintedJob(marker + " long", before);
			var pages = PdfPages(job);
			Assert.Equal(2, pages.Length);
			Assert.Contains(marker + " long", pages[0]);
			Assert.Contains("Page 1 of 2", pages[0]);
			Assert.Contains("Row 60", pages[1]);
			Assert.Contains("Page 2 of 2", pages[1]);
			// Both pages of the portrait template print upright, not wide.
			Assert.Equal(new[] { false, false }, Wide(job));

			before = PrintedFiles();
			File.WriteAllText(Path.Combine(folder, "Wide.rdlx"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part008", "Landscape.rdlx"))
				.Replace("<ReportItems />", "<ReportItems><Textbox Name=\"Mark\"><Value>" + marker + " wide</Value><Top>0cm</Top><Left>0cm</Left><Width>10cm</Width><Height>1cm</Height></Textbox></ReportItems>"));
			Assert.Equal(0, Start("export", "print", folder, "Wide.rdlx", Path.Combine(folder, "unused")));
			Assert.Equal(new[] { true }, Wide(PrintedJob(marker + " wide", before)));
		}

		[Fact]
		public void MergePrintPrintsEveryPageInOrder()
		{
			var marker = "job" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('f', 'g'); // no "ff": pdftotext reads it as a ligature
			var folder = NewFolder();
			var first = CopyOfTemplate(folder, "First", marker + " first");
			var second = CopyOfTemplate(folder, "Second", marker + " second");
			var before = PrintedFiles();

			// Both reports must arrive in one printed job: the marker search returns a single
			// file, which holds both marked pages.
			Assert.Equal(0, Start("merge", "print", folder, DataFolder(3), first, second));

			var pages = PdfPages(PrintedJob(marker, before));
			Assert.Equal(2, pages.Length);
			Assert.Contains(marker + " first", pages[0]);
			Assert.Contains(marker + " second", pages[1]);
		}
	}
}
