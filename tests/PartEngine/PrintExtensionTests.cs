using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;
using Font = GrapeCity.ActiveReports.Document.Drawing.Font;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace Tests.PartEngine
{
	/// <summary>
	/// Printing goes to this machine's default printer; the virtual PDF printer (CUPS-PDF, set up
	/// as .ci/run does) writes each job as a PDF in ~/PDF, which is read back.
	/// </summary>
	[Collection("Printer")]
	public class PrintExtensionTests
	{
		[Fact]
		public void ASectionDocumentIsPrintedPageByPageOnSheetsOfItsOrientation()
		{
			var marker = "job" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('f', 'g'); // no "ff": pdftotext reads it as a ligature
			var document = new SectionDocument();
			foreach (var (text, landscape) in new[] { (marker + " one", false), (marker + " two", true) })
			{
				var page = landscape ? new Page { Width = 11, Height = 8.5f, Orientation = PageOrientation.Landscape } : new Page { Width = 8.5f, Height = 11 };
				page.Font = new Font("Arial", 12);
				page.DrawText(new[] { text }, 1, 1, 4, 0.5f);
				page.DrawLine(1, 2, 5, 2);
				document.Pages.Add(page);
			}
			var before = Printed();

			PrintExtension.Print(document);

			var printed = WaitForJob(before, marker);
			Assert.NotNull(printed);
			var pages = Run("pdftotext", "-layout \"" + printed + "\" -").Split('\f').Where(p => p.Trim().Length > 0).ToArray();
			Assert.Equal(2, pages.Length);
			Assert.Contains(marker + " one", pages[0]);
			Assert.Contains(marker + " two", pages[1]);
			// The second sheet is turned: wider than high, or rotated a quarter turn.
			var info = Run("pdfinfo", "-f 1 -l 2 \"" + printed + "\"");
			Assert.NotEqual(Turned(info, 1), Turned(info, 2));
		}

		[Fact]
		public void ASectionReportTellsItsPrintProgressOncePerPrintedPage()
		{
			var marker = "job" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('f', 'g'); // no "ff": pdftotext reads it as a ligature
			var table = new DataTable("Orders");
			table.Columns.Add("Customer", typeof(string));
			table.Columns.Add("Total", typeof(double));
			for (var i = 1; i <= 70; i++)
				table.Rows.Add(marker + " " + i, i * 40.5);
			var report = new SectionReport();
			using (var reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, "data", "Part016", "Orders.rpx")))
				report.LoadLayout(reader);
			report.DataSource = table;
			report.Run();
			var progress = 0;
			report.PrintProgress += (sender, e) => progress++;
			var before = Printed();

			PrintExtension.Print(report.Document);

			Assert.True(report.Document.Pages.Count >= 2);
			Assert.Equal(report.Document.Pages.Count, progress);
			Assert.NotNull(WaitForJob(before, marker));
		}

		private static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

		private static string[] Printed() => Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.pdf") : new string[0];

		// Other jobs may print at the same time: the job is the new PDF that holds the marker.
		private static string WaitForJob(string[] before, string marker)
		{
			string printed = null;
			for (var i = 0; i < 180 && printed == null; i++)
			{
				Thread.Sleep(500);
				printed = Printed().Except(before).FirstOrDefault(f => Run("pdftotext", "\"" + f + "\" -").Contains(marker));
			}
			return printed;
		}

		// Whether a printed sheet shows wider than high: its size, turned by its rotation.
		private static bool Turned(string pdfInfo, int page)
		{
			var size = Regex.Match(pdfInfo, $@"Page\s+{page} size:\s+([\d.]+) x ([\d.]+)");
			var rotation = Regex.Match(pdfInfo, $@"Page\s+{page} rot:\s+(\d+)").Groups[1].Value;
			return (float.Parse(size.Groups[1].Value) > float.Parse(size.Groups[2].Value)) != (rotation == "90" || rotation == "270");
		}

		private static string Run(string program, string arguments)
		{
			using (var process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, UseShellExecute = false }))
			{
				var output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	}
}
