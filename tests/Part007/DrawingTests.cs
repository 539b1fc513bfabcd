/*
 * Saves a small workbook with one picture and one line on its first sheet, reopens the bytes with
 * the Open XML SDK, validates the package and checks that both drawings come out as two-cell
 * anchors, picture first, with their end markers in the expected cells.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Imaging;
using Xunit;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace Tests.Part007
{
	public class DrawingTests
	{
		/// <summary>
		/// Picture bytes handed to AddImage; the test checks only where the picture is anchored,
		/// never its pixels.
		/// </summary>
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

		[Fact]
		public void PicturesAndLinesAreAnchoredToCells()
		{
			var workbook = WorkbookTests.SmallWorkbook();
			var sheet = workbook.Sheets[0];
			// 100 x 50 pixels from B2: columns are 68 pixels and rows 17 pixels wide by default.
			sheet.AddImage(Png, new ImageInfo { DisplayWidth = 100, DisplayHeight = 50 }, Color.Red, Color.White, 1, 0, 1, 0, 1, 0, 1, 0, null);
			sheet.FixImageOffset(true);
			sheet.AddLine(new LineInfo { ColumnLeft = 0, RowTop = 5, ColumnRight = 3, RowBottom = 8, Weight = 2, Style = LineStyles.Dash, EndAHStyle = LineArrowHeadStyles.Filled });
			var stream = new MemoryStream();
			workbook.Save(stream);

			// The saved bytes are reopened read-only from a fresh stream, so the checks see only
			// what Save wrote.
			using (var document = SpreadsheetDocument.Open(new MemoryStream(stream.ToArray()), false))
			{
				// An empty result means the saved package passes the SDK's schema validation.
				Assert.Empty(new OpenXmlValidator().Validate(document));
				var anchors = document.WorkbookPart.WorksheetParts.First().DrawingsPart.WorksheetDrawing.Elements<Xdr.TwoCellAnchor>().ToList();
				Assert.Equal(2, anchors.Count);
				Assert.NotNull(anchors[0].GetFirstChild<Xdr.Picture>());
				// Markers are zero-based: 100 / 68 ≈ 1.47 columns from column index 1 ends in
				// column index 2, and 50 / 17 ≈ 2.94 rows from row index 1 ends in row index 3.
				Assert.Equal("2", anchors[0].ToMarker.ColumnId.Text);
				Assert.Equal("3", anchors[0].ToMarker.RowId.Text);
				Assert.NotNull(anchors[1].GetFirstChild<Xdr.ConnectionShape>());
				// The line's RowBottom of 8 is carried over as the zero-based end row.
				Assert.Equal("8", anchors[1].ToMarker.RowId.Text);
			}
		}
	}
}
