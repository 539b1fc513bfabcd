/*
 * Saves the shared small workbook plus a second sheet holding a 9000-character string in the
 * binary Xls97Plus format, then reads it back with ExcelDataReader to check sheet names, merges,
 * values, a number format and the long string on the second sheet.
 */
using System.IO;
using System.Linq;
using ExcelDataReader;
using GrapeCity.SpreadBuilder;
using Xunit;

namespace Tests.Part007
{
	public class XlsTests
	{
		[Fact]
		public void CellsAndMergesAreSavedToXls()
		{
			var workbook = WorkbookTests.SmallWorkbook();
			// Longer than one record, so the shared strings go on in CONTINUE records.
			workbook.Sheets.Add("Second").Cell(0, 0).Value = new string('w', 9000);
			workbook.FileFormat = FileFormat.Xls97Plus;
			var stream = new MemoryStream();
			workbook.Save(stream);

			using (var reader = ExcelReaderFactory.CreateBinaryReader(new MemoryStream(stream.ToArray())))
			{
				Assert.Equal("Report", reader.Name);
				// Merges come back zero-based and inclusive: A1:C1 is 0,0-0,2 and B4:C5 is
				// 3,1-4,2; A1:A2 is dropped as in xlsx.
				Assert.Equal(new[] { "0,0-0,2", "3,1-4,2" }, reader.MergeCells.Select(m => $"{m.FromRow},{m.FromColumn}-{m.ToRow},{m.ToColumn}"));
				// Each Read moves one row down, so the three values are found in columns 0, 1 and
				// 2 of rows 1 to 3.
				Assert.True(reader.Read());
				Assert.Equal("Sales", reader.GetValue(0));
				Assert.True(reader.Read());
				Assert.Equal(12.5, reader.GetValue(1));
				Assert.Equal("0.000", reader.GetNumberFormatString(1));
				Assert.True(reader.Read());
				Assert.Equal(true, reader.GetValue(2));
				// NextResult moves to the next sheet.
				Assert.True(reader.NextResult());
				Assert.Equal("Second", reader.Name);
				Assert.True(reader.Read());
				Assert.Equal(new string('w', 9000), reader.GetValue(0));
			}
		}
	}
}
