/*
 * Builds a small one-sheet workbook shared by the other test classes, saves it to xlsx and reads
 * it back with the Open XML SDK to check values, styles reached through each cell's style index,
 * and which merges survive. Text and Cell are helpers the other classes use too; Cell searches
 * only the first worksheet. The remaining tests check that rule-breaking sheet names, a null name
 * and a workbook with no sheets are refused.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Style;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Tests.Part007
{
	public class WorkbookTests
	{
		/// <summary>
		/// Cell(row, column) is zero-based: (1, 1) is B2 and (2, 2) is C3.
		/// </summary>
		internal static Workbook SmallWorkbook()
		{
			var workbook = new Workbook();
			var sheet = workbook.Sheets.Add("Report");
			var title = sheet.Cell(0, 0);
			title.Value = "Sales";
			title.FontBold = true;
			title.FillColor = Color.Yellow;
			title.Alignment = HorzAlignments.Center;
			sheet.Cell(1, 1).Value = 12.5;
			sheet.Cell(1, 1).NumberFormat = "0.000";
			sheet.Cell(1, 1).BorderBottomStyle = BorderLineStyle.Thin;
			sheet.Cell(2, 2).Value = true;
			// A1:C1 is kept; A1:A2 overlaps it and is dropped; B4:C5 stays.
			sheet.MergeCells(0, 0, 0, 2);
			sheet.MergeCells(0, 0, 1, 0);
			// Read against the expected ranges, the arguments are first row, first column, then
			// the rows and columns beyond the first: (3, 1, 1, 1) covers rows 4 to 5 and columns B
			// to C.
			sheet.MergeCells(3, 1, 1, 1);
			return workbook;
		}

		internal static string Text(SpreadsheetDocument document, S.Cell cell)
		{
			// Only shared strings need a lookup; numbers and booleans sit in CellValue as text,
			// and a cell without a value gives null.
			if (cell.DataType?.Value != S.CellValues.SharedString)
				return cell.CellValue?.Text;
			var strings = document.WorkbookPart.SharedStringTablePart.SharedStringTable.Elements<S.SharedStringItem>().ToList();
			// The cell's value is a zero-based index into the shared string table.
			return strings[int.Parse(cell.CellValue.Text)].InnerText;
		}

		internal static S.Cell Cell(SpreadsheetDocument document, string reference) =>
			document.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<S.Cell>().Single(c => c.CellReference == reference);

		[Fact]
		public void CellsAndMergesAreSavedToXlsx()
		{
			var stream = new MemoryStream();
			SmallWorkbook().Save(stream);

			using (var document = SpreadsheetDocument.Open(new MemoryStream(stream.ToArray()), false))
			{
				Assert.Equal("Report", document.WorkbookPart.Workbook.Descendants<S.Sheet>().Single().Name.Value);
				var styles = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
				var formats = styles.CellFormats.Elements<S.CellFormat>().ToList();

				var title = Cell(document, "A1");
				Assert.Equal("Sales", Text(document, title));
				// StyleIndex points into the cell formats, and that format's FontId, FillId and
				// BorderId point into the font, fill and border lists.
				var titleFormat = formats[(int)title.StyleIndex.Value];
				Assert.NotNull(styles.Fonts.Elements<S.Font>().ElementAt((int)titleFormat.FontId.Value).Bold);
				Assert.Equal("FFFFFF00", styles.Fills.Elements<S.Fill>().ElementAt((int)titleFormat.FillId.Value).PatternFill.ForegroundColor.Rgb.Value);
				Assert.Equal(S.HorizontalAlignmentValues.Center, titleFormat.Alignment.Horizontal.Value);

				var number = Cell(document, "B2");
				Assert.Equal(12.5, double.Parse(number.CellValue.Text, System.Globalization.CultureInfo.InvariantCulture));
				var numberFormat = formats[(int)number.StyleIndex.Value];
				// The custom format is found by its id in the numbering formats, not by position.
				Assert.Equal("0.000", styles.NumberingFormats.Elements<S.NumberingFormat>().Single(f => f.NumberFormatId.Value == numberFormat.NumberFormatId.Value).FormatCode.Value);
				Assert.Equal(S.BorderStyleValues.Thin, styles.Borders.Elements<S.Border>().ElementAt((int)numberFormat.BorderId.Value).BottomBorder.Style.Value);

				Assert.Equal(S.CellValues.Boolean, Cell(document, "C3").DataType.Value);

				var merged = document.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<S.MergeCell>().Select(m => m.Reference.Value);
				Assert.Equal(new[] { "A1:C1", "B4:C5" }, merged);
				// The covered cells are blank and share the top-left cell's format.
				Assert.Null(Cell(document, "B1").CellValue);
				Assert.Equal(title.StyleIndex.Value, Cell(document, "C1").StyleIndex.Value);
			}
		}

		/// <summary>
		/// Each name breaks a rule: a colon, a slash, brackets, a question mark, more than 31
		/// characters, an empty name, and "report", which differs from the existing sheet "Report"
		/// only in case.
		/// </summary>
		[Theory]
		[InlineData("Jan:Feb")]
		[InlineData("a/b")]
		[InlineData("[Sales]")]
		[InlineData("What?")]
		[InlineData("A sheet name longer than 31 chars")]
		[InlineData("")]
		[InlineData("report")]
		public void ForbiddenSheetNamesAreRefused(string name)
		{
			var workbook = SmallWorkbook();
			var sheet = workbook.Sheets.Add("Second");
			var error = Assert.Throws<InvalidDDSheetNameException>(() => sheet.Name = name);
			Assert.Equal("Name", error.PropertyName);
			// A refused name leaves the sheet's old name in place.
			Assert.Equal("Second", sheet.Name);
		}

		[Fact]
		public void NullSheetNameIsRefused()
		{
			var sheet = SmallWorkbook().Sheets[0];
			Assert.Throws<ArgumentNullException>(() => sheet.Name = null);
		}

		[Fact]
		public void WorkbookWithoutSheetsIsNotSaved()
		{
			// A new Workbook has no sheets, so Save throws before writing.
			Assert.Throws<NoDDSheetsException>(() => new Workbook().Save(new MemoryStream()));
		}
	}
}
