using System;
using System.Data;
using System.IO;
using System.Linq;
using ReportView;
using Xunit;

namespace Tests.Part011
{
	// The document map of a template reaches the PDF the program exports as its outline.
	public class OutlineTests
	{
		[Fact]
		public void TheRowsOfALabelledTableAreOutlineEntriesUnderTheTableInThePdfTheProgramExports()
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "outline-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				var table = new DataTable("Rows");
				table.Columns.Add("Name", typeof(string));
				table.Rows.Add("Row 1");
				table.Rows.Add("Row 2");
				table.WriteXml(Path.Combine(folder, "Rows.xml"), XmlWriteMode.WriteSchema);
				var output = Path.Combine(folder, "out.pdf");
				var template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part011", "Outline.rdlx");

				Assert.Equal(0, (int)typeof(ExportService).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "single", "pdf", template, output, folder } }));

				var titles = System.Text.RegularExpressions.Regex.Matches(System.Text.Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(output)), @"/Title\s*(?:<FEFF([0-9A-Fa-f]*)>|\(([^)]*)\))")
					.Cast<System.Text.RegularExpressions.Match>()
					.Select(m => m.Groups[1].Success ? System.Text.Encoding.BigEndianUnicode.GetString(Enumerable.Range(0, m.Groups[1].Value.Length / 2).Select(i => Convert.ToByte(m.Groups[1].Value.Substring(i * 2, 2), 16)).ToArray()) : m.Groups[2].Value)
					.Where(t => t.Length > 0).ToArray();
				Assert.Equal(new[] { "Title", "Lines", "Row 1", "Row 2", "Notes", "First note", "Second note" }, titles);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
