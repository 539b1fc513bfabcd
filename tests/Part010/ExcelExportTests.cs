/*
 * Exports page reports to Excel workbooks in memory and reads them back with the Open XML SDK.
 * Document supplies Name and Amount rows on request. Settings picks the sheet mode and layout.
 * Export builds the exporter on the global font set and returns the file bytes, and Sheets reduces
 * each sheet to its texts, merges and break count. The tests check cell placement, merged ranges,
 * column widths, styles, sheet splitting and page breaks. They also check that settings round-trip
 * through name-value pairs, that invalid sheet names fail rendering with a specific reason, and
 * that a password yields an encrypted file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Export.Excel;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.Export;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Tests.Part010
{
	public class ExcelExportTests
	{
		/// <summary>
		/// Amount is a decimal ten times the row number, so row 2 carries 20.
		/// </summary>
		private static PageDocument Document(int rows)
		{
			var report = new PageReport(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part010", "Cells.rdlx")));
			var document = new PageDocument(report);
			document.LocateDataSource += (sender, args) =>
			{
				var table = new DataTable();
				table.Columns.Add("Name", typeof(string));
				table.Columns.Add("Amount", typeof(decimal));
				for (var i = 1; i <= rows; i++)
					table.Rows.Add("Row " + i, i * 10m);
				args.Data = table;
			};
			return document;
		}

		/// <summary>
		/// Sheet is the base name: with one sheet per page the sheets become Sheet1, Sheet2 and so
		/// on, as a later test shows.
		/// </summary>
		private static ExcelExportSettings Settings(SheetMode sheetMode, bool paginated) => new ExcelExportSettings
		{
			SheetMode = sheetMode,
			SheetName = "Sheet",
			OutputFormat = ExcelOutputFormat.TransitionalXlsx,
			LayoutMode = paginated ? LayoutMode.Document : LayoutMode.Worksheet,
		};

		private static byte[] Export(PageDocument document, ExcelExportSettings settings)
		{
			var fonts = GlobalFonts.Fonts;
			var stream = new MemoryStream();
			new ExcelExport(new TextMetricsProvider(fonts), new DocRenderersFactory(fonts), GrapeCity.SpreadBuilder.EncryptedOpenXmlTools.Export)
				.Export(document, stream, CancellationToken.None, null, settings);
			return stream.ToArray();
		}

		/// <summary>
		/// Each sheet by name: its texts by cell reference, its merged ranges and its row breaks.
		/// </summary>
		private static Dictionary<string, (Dictionary<string, string> Texts, string[] Merges, int Breaks)> Sheets(byte[] file)
		{
			using (var document = SpreadsheetDocument.Open(new MemoryStream(file), false))
			{
				var workbookPart = document.WorkbookPart;
				return workbookPart.Workbook.Descendants<S.Sheet>().ToDictionary(s => s.Name.Value, s =>
				{
					var worksheet = ((WorksheetPart)workbookPart.GetPartById(s.Id)).Worksheet;
					// Cells without a value are left out, so empty styled cells never show among
					// the texts.
					var texts = worksheet.Descendants<S.Cell>().Where(c => c.CellValue != null)
						.ToDictionary(c => c.CellReference.Value, c => Tests.Part007.WorkbookTests.Text(document, c));
					// Every Break element is counted, so row and column breaks both add to the
					// total.
					return (texts, worksheet.Descendants<S.MergeCell>().Select(m => m.Reference.Value).ToArray(), worksheet.Descendants<S.Break>().Count());
				});
			}
		}

		[Fact]
		public void TextBoxesBecomeCellsAtTheirRowsAndColumnsAndWideBoxesAreMerged()
		{
			var file = Export(Document(2), Settings(SheetMode.SingleSheet, true));

			var sheet = Sheets(file).Single();
			Assert.Equal("Sheet", sheet.Key);
			var texts = sheet.Value.Texts;
			Assert.Equal("Sales list", texts["A1"]);
			// Data row 1 lands on sheet row 2, below the title.
			Assert.Equal(new[] { "Row 1", "10", "Row 2", "20" }, new[] { texts["A2"], texts["B2"], texts["A3"], texts["B3"] });
			// Texts keep the sheet's cell order, so the page footer comes last.
			Assert.Equal("Page 1 of 1", texts.Values.Last());
			// The title spans both table columns; nothing else spans more than one cell.
			Assert.Equal(new[] { "A1:B1" }, sheet.Value.Merges);
			using (var document = SpreadsheetDocument.Open(new MemoryStream(file), false))
			{
				var widths = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<S.Column>().Select(c => c.Width.Value).ToArray();
				// The first column is twice as wide as the second, with the ratio checked to one
				// decimal place.
				Assert.Equal(2, widths[0] / widths[1], 1);
			}
		}

		[Fact]
		public void ATextBoxsFontColoursAlignmentAndBorderGoToItsCell()
		{
			var report = new PageReport(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part010", "Styled.rdlx")));
			var file = Export(new PageDocument(report), Settings(SheetMode.SingleSheet, true));

			using (var document = SpreadsheetDocument.Open(new MemoryStream(file), false))
			{
				var styles = document.WorkbookPart.WorkbookStylesPart.Stylesheet;
				// The cell's StyleIndex selects a cell format, whose font, fill and border ids
				// index the stylesheet's own lists.
				var format = styles.CellFormats.Elements<S.CellFormat>().ElementAt((int)Tests.Part007.WorkbookTests.Cell(document, "A1").StyleIndex.Value);
				var font = styles.Fonts.Elements<S.Font>().ElementAt((int)format.FontId.Value);
				Assert.Equal(("Courier New", 14.0, "FFFF0000"), (font.FontName.Val.Value, font.FontSize.Val.Value, font.Color.Rgb.Value));
				// Bold is marked by the element being present, not by a value.
				Assert.NotNull(font.Bold);
				Assert.Equal("FFFFFF00", styles.Fills.Elements<S.Fill>().ElementAt((int)format.FillId.Value).PatternFill.ForegroundColor.Rgb.Value);
				Assert.Equal((S.HorizontalAlignmentValues.Right, S.VerticalAlignmentValues.Center), (format.Alignment.Horizontal.Value, format.Alignment.Vertical.Value));
				Assert.Equal(S.BorderStyleValues.Thin, styles.Borders.Elements<S.Border>().ElementAt((int)format.BorderId.Value).BottomBorder.Style.Value);
			}
		}

		[Fact]
		public void OneSheetPerPageGivesEachPageASheetOfItsOwn()
		{
			var sheets = Sheets(Export(Document(40), Settings(SheetMode.OneSheetPerPage, true)));

			// Forty rows fill two pages, and each page gets a sheet named after the base name plus
			// its page number.
			Assert.Equal(new[] { "Sheet1", "Sheet2" }, sheets.Keys);
			Assert.Contains("Page 1 of 2", sheets["Sheet1"].Texts.Values);
			Assert.Equal("Page 2 of 2", sheets["Sheet2"].Texts.Values.Last());
			Assert.Contains("Row 40", sheets["Sheet2"].Texts.Values);
		}

		/// <summary>
		/// On a single sheet, paginated output keeps both page footers and puts one break between
		/// the pages. Unpaginated output keeps only the final footer and no break. In both cases
		/// all 40 rows appear in order.
		/// </summary>
		[Theory]
		[InlineData(true, new[] { "Page 1 of 2", "Page 2 of 2" }, 1)]
		[InlineData(false, new[] { "Page 2 of 2" }, 0)]
		public void OneSheetKeepsEveryPagesFooterAndABreakOnlyWhenPaginated(bool paginated, string[] footers, int breaks)
		{
			var sheet = Sheets(Export(Document(40), Settings(SheetMode.SingleSheet, paginated))).Single().Value;

			Assert.Equal(footers, sheet.Texts.Values.Where(t => t.StartsWith("Page ")));
			Assert.Equal(Enumerable.Range(1, 40).Select(i => "Row " + i), sheet.Texts.Values.Where(t => t.StartsWith("Row ")));
			Assert.Equal(breaks, sheet.Breaks);
		}

		[Fact]
		public void SettingsCrossAsNameValuePairsAsTheProgramSetsThem()
		{
			var settings = new ExcelRenderingExtensionSettings { FileFormat = FileFormat.Biff8, SheetMode = SheetMode.AllPages, Pagination = true };
			settings.PageSettings.PaperSize = ExcelRenderingExtensionPageSettings.PaperSizes.A3;
			settings.Security.Password = "secret";

			// GetSettings flattens the settings, nested page and security settings included, into
			// name-value pairs that the constructor reads back.
			var read = new ExcelRenderingExtensionSettings(settings.GetSettings());
			Assert.Equal(FileFormat.Biff8, read.FileFormat);
			Assert.Equal(SheetMode.AllPages, read.SheetMode);
			Assert.True(read.Pagination);
			Assert.Equal(ExcelRenderingExtensionPageSettings.PaperSizes.A3, read.PageSettings.PaperSize);
			Assert.Equal("secret", read.Security.Password);
			// Names that are not given keep their defaults.
			Assert.Equal("Sheet", read.SheetName);
			// An empty collection leaves Pagination at its default of false.
			Assert.False(new ExcelRenderingExtensionSettings(new System.Collections.Specialized.NameValueCollection()).Pagination);
		}

		/// <summary>
		/// The 32-character name is one over the 31-character limit.
		/// </summary>
		[Theory]
		[InlineData("Q1/Q2", ErrorCodes.ForbiddenSheetNameCharacters)]
		[InlineData("Sales[2024]", ErrorCodes.ForbiddenSheetNameCharacters)]
		[InlineData("A sheet name of thirty-two chars", ErrorCodes.LongSheetName)]
		[InlineData("", ErrorCodes.Empty)]
		[InlineData("'Sales", ErrorCodes.SheetNameStartsWithQuote)]
		public void SheetNamesThatExcelRefusesAreReportedWithTheirReason(string sheetName, ErrorCodes errorCode)
		{
			var settings = new ExcelRenderingExtensionSettings { SheetName = sheetName };

			// The sheet name is checked during rendering. The error surfaces as a ReportException
			// whose inner exception carries the code, and the outer message must match the text
			// for that code.
			var error = Assert.Throws<ReportException>(() => Document(1).Render(new ExcelRenderingExtension(), new GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider(), settings.GetSettings()));
			var reason = Assert.IsType<SheetNameValidationException>(error.InnerException);
			Assert.Equal(errorCode, reason.ErrorCode);
			var message = new Dictionary<ErrorCodes, string>
			{
				[ErrorCodes.ForbiddenSheetNameCharacters] = "The value of SheetName may not contain any of these characters: : \\ / ? * [ ]",
				[ErrorCodes.LongSheetName] = "The value of SheetName is longer than the 31 characters a sheet name may have.",
				[ErrorCodes.Empty] = "The value of SheetName may not be empty.",
				[ErrorCodes.SheetNameStartsWithQuote] = "The value of SheetName may not start with an apostrophe (').",
			}[errorCode];
			Assert.Equal(message, error.Message);
		}

		[Fact]
		public void AWorkbookWithAPasswordIsEncryptedAndCantBeOpenedAsAPackage()
		{
			var settings = Settings(SheetMode.SingleSheet, true);
			settings.Security.Password = "secret";

			var file = Export(Document(1), settings);
			// An OLE compound file holding the encrypted package, not a zip.
			Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, file.Take(4));
			// Opening the bytes as a zip package must fail; any exception type is accepted.
			Assert.ThrowsAny<Exception>(() => SpreadsheetDocument.Open(new MemoryStream(file), false).Dispose());
		}
	}
}
