/*
 * Export(path) only opens the file. Export(stream) builds the whole package in memory through
 * Write, then copies it out or encrypts it. Write creates the style sheet first, then one
 * worksheet part per sheet, then the shared strings and finally the workbook element listing the
 * sheets. BuildStylesheet turns each XF record into a cell format at the same index and interns
 * fills and borders to get their ids. BuildWorksheet points cells at those formats through the
 * workbook's unique XF index list and adds the drawing part when the sheet has objects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Cells;
using GrapeCity.SpreadBuilder.Style;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
	/// <summary>
	/// Writes a workbook as an xlsx package through the Open XML SDK: the cells with their shared
	/// strings, styles, merged areas, column widths, row heights, hyperlinks, page setup, page
	/// breaks and pictures. A workbook with a password is encrypted with it.
	/// </summary>
	internal partial class OpenXmlExporter : IExportHandler
	{
		/// <summary>
		/// Files are written in the transitional conformance class whatever this says.
		/// </summary>
		public OpenXmlStandard OpenXmlStandard { get; set; }

		/// <summary>
		/// FileMode.Create truncates an existing file, and the stream is disposed whether the
		/// export succeeds or throws.
		/// </summary>
		public void Export(Workbook workbook, string filePath)
		{
			using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
				Export(workbook, stream);
		}

		public void Export(Workbook workbook, Stream stream)
		{
			// The package is built in memory so that it can be copied out whole or handed whole to
			// the encryption. WriteTo copies the entire memory stream regardless of its position.
			using (var package = new MemoryStream())
			{
				// Write returns after the SpreadsheetDocument is disposed, which saves the package
				// into the memory stream.
				Write(workbook, package);
				var password = workbook.Security.Password;
				if (string.IsNullOrEmpty(password))
					package.WriteTo(stream);
				else
					EncryptedOpenXmlTools.Export(package, stream, password);
			}
		}

		void Write(Workbook workbook, Stream stream)
		{
			using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
			{
				var workbookPart = document.AddWorkbookPart();
				var stylesPart = workbookPart.AddNewPart<WorkbookStylesPart>();
				// BuildStylesheet fills workbook.Fills and workbook.Borders as it runs, so the
				// fill and border ids exist before any sheet is built.
				stylesPart.Stylesheet = BuildStylesheet(workbook);

				var sheets = new S.Sheets();
				uint sheetId = 1;
				foreach (DDSheet sheet in workbook.Sheets)
				{
					var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
					// The sheet id counts from 1 in sheet order and doubles as the first-sheet
					// test, so only the first worksheet is marked as the selected tab.
					worksheetPart.Worksheet = BuildWorksheet(workbook, sheet, worksheetPart, sheetId == 1);
					sheets.Append(new S.Sheet { Name = sheet.Name, SheetId = sheetId++, Id = workbookPart.GetIdOfPart(worksheetPart) });
				}

				var stringsPart = workbookPart.AddNewPart<SharedStringTablePart>();
				// Strings go out in the order of SharedStrings.Values, which is the index space
				// MapCodeToIndex gives label cells. Space=Preserve keeps leading and trailing
				// blanks.
				stringsPart.SharedStringTable = new S.SharedStringTable(workbook.SharedStrings.Values.Cast<string>()
					.Select(s => new S.SharedStringItem(new S.Text(s) { Space = SpaceProcessingModeValues.Preserve })));

				var book = new S.Workbook();
				var security = workbook.Security;
				// A file-sharing element is written only for a read-only recommendation or a
				// modify password. Without a ProtectedBy name, a default user name is used.
				if (security.ReadOnlyRecommended || !string.IsNullOrEmpty(security.WritePassword))
				{
					var sharing = new S.FileSharing { UserName = security.ProtectedBy ?? SpreadsheetHelper.DEFAULT_PROTECTEDBY };
					if (security.ReadOnlyRecommended)
						sharing.ReadOnlyRecommended = true;
					if (!string.IsNullOrEmpty(security.WritePassword))
						sharing.ReservationPassword = PasswordHash(security.WritePassword);
					book.Append(sharing);
				}
				if (workbook.ProtectWorkBookStructure || workbook.ProtectWorkbookWindows)
				{
					var protection = new S.WorkbookProtection { LockStructure = workbook.ProtectWorkBookStructure, LockWindows = workbook.ProtectWorkbookWindows };
					// Locking flags are written even without a password, and the hash is added
					// only for a non-empty one.
					if (workbook.ProtectWorkbookPassword.Length > 0)
						protection.WorkbookPassword = PasswordHash(workbook.ProtectWorkbookPassword);
					book.Append(protection);
				}
				// Children are appended in the order the workbook schema requires: file sharing,
				// protection, book views, sheets.
				book.Append(new S.BookViews(new S.WorkbookView()), sheets);
				workbookPart.Workbook = book;
#pragma warning disable CS0618
				// CS0618 is silenced around PackageProperties, and an empty author leaves Creator
				// unset.
				if (workbook.Author.Length > 0)
					document.PackageProperties.Creator = workbook.Author;
#pragma warning restore CS0618
			}
		}

		static S.Stylesheet BuildStylesheet(Workbook workbook)
		{
			var fonts = new S.Fonts();
			// Fonts keep the workbook's font order, so a font's position is the FontId the cell
			// formats use. Bold, italic, strike and underline elements appear only when set.
			foreach (var font in workbook.m_fonts.Fonts)
			{
				var element = new S.Font();
				if (font.Bold)
					element.Append(new S.Bold());
				if (font.Italic)
					element.Append(new S.Italic());
				if (font.StrikeOut)
					element.Append(new S.Strike());
				if (font.Underline != FontUnderlineStyles.None)
					element.Append(new S.Underline { Val = SpreadsheetHelper.ToUnderlineValue(font.Underline) });
				element.Append(new S.FontSize { Val = font.Height },
					new S.Color { Rgb = workbook.GetColor(font.ColorIndex).ToArgbHex() },
					new S.FontName { Val = font.Name });
				fonts.Append(element);
			}

			var cellFormats = new S.CellFormats();
			var records = workbook.XFRecords;
			// One cell format is written per XF record in table order, so cell format i is XF
			// record i.
			for (int i = 0; i < records.XFRecordCount; i++)
			{
				var xf = records.GetXFRecord(i);
				// AddItem returns the index of an equal fill already stored. With pattern 0 the
				// foreground stays empty, so two unfilled XFs with color indexes 8 and 9 get the
				// same fill id.
				var fillId = workbook.Fills.AddItem(new PatternFill
				{
					PatternType = (PatternType)xf.xfFillPattern,
					ForegroundColor = xf.xfFillPattern == 0 ? System.Drawing.Color.Empty : (System.Drawing.Color)workbook.GetColor(xf.xfFillColorIndex)
				});
				// Borders are interned the same way, so equal border settings share one border id.
				var borderId = workbook.Borders.AddItem(new BorderStyle
				{
					Left = xf.m_bdgLeft, Right = xf.m_bdgRight, Top = xf.m_bdgTop, Bottom = xf.m_bdgBottom, Diagonal = xf.m_bdgDiagonal,
					DiagonalType = (BorderDiagonalStyles)xf.m_bdgDiagonalType,
					LeftColor = (System.Drawing.Color)workbook.GetColor(xf.m_bLeftColor), RightColor = (System.Drawing.Color)workbook.GetColor(xf.m_bRightColor),
					TopColor = (System.Drawing.Color)workbook.GetColor(xf.m_bTopColor), BottomColor = (System.Drawing.Color)workbook.GetColor(xf.m_bBottomColor),
					DiagonalColor = (System.Drawing.Color)workbook.GetColor(xf.m_bDiagColor)
				});
				var alignment = new S.Alignment
				{
					Horizontal = xf.xfhAlign.ToHorizontalAlignmentValues(),
					Vertical = xf.xfvAlign.ToVerticalAlignmentValues()
				};
				// Wrap and rotation are set only when present. Rotation passes unchanged because
				// the XF record keeps the 0..90, 91..180, 255 encoding that textRotation uses.
				if (xf.WrapText)
					alignment.WrapText = true;
				if (xf.rotation != 0)
					alignment.TextRotation = xf.rotation;
				// FormatId 0 ties each format to the single cell-style format below, and the Apply
				// flags make every part of the XF take effect.
				cellFormats.Append(new S.CellFormat(alignment)
				{
					NumberFormatId = xf.FormatID,
					FontId = workbook.XFTrans_GetFontIndexByXFIndex((ushort)i),
					FillId = (uint)fillId,
					BorderId = (uint)borderId,
					FormatId = 0,
					ApplyNumberFormat = true, ApplyFont = true, ApplyFill = true, ApplyBorder = true, ApplyAlignment = true
				});
			}

			var numberFormats = new S.NumberingFormats();
			// Only ids from FormatTable.FirstCustomId up are written, and lower ids are referenced
			// by number alone.
			foreach (var format in workbook.m_formats.AllFormats.Where(f => f.Key >= FormatTable.FirstCustomId))
				numberFormats.Append(new S.NumberingFormat { NumberFormatId = format.Key, FormatCode = format.Value });

			var fills = new S.Fills();
			// Fills are written in the order AddItem gave their ids, so each position matches a
			// FillId above. Only a non-empty foreground adds color elements.
			foreach (PatternFill fill in workbook.Fills)
			{
				var pattern = new S.PatternFill { PatternType = fill.PatternType.ToPatternValues() };
				if (!fill.ForegroundColor.IsEmpty)
					pattern.Append(new S.ForegroundColor { Rgb = ((BiffColor)fill.ForegroundColor).ToArgbHex() }, new S.BackgroundColor { Indexed = 64 });
				fills.Append(new S.Fill(pattern));
			}

			var borders = new S.Borders();
			foreach (var border in workbook.Borders)
			{
				var element = new S.Border(
					Side(new S.LeftBorder(), border.Left, border.LeftColor),
					Side(new S.RightBorder(), border.Right, border.RightColor),
					Side(new S.TopBorder(), border.Top, border.TopColor),
					Side(new S.BottomBorder(), border.Bottom, border.BottomColor),
					Side(new S.DiagonalBorder(), border.Diagonal, border.DiagonalColor));
				// The Up and Down bits map to diagonalUp and diagonalDown independently, so both
				// can be set.
				if ((border.DiagonalType & BorderDiagonalStyles.Up) != 0)
					element.DiagonalUp = true;
				if ((border.DiagonalType & BorderDiagonalStyles.Down) != 0)
					element.DiagonalDown = true;
				borders.Append(element);
			}

			var stylesheet = new S.Stylesheet();
			// The numbering formats element is omitted when there are no custom formats. The rest
			// follow the schema order: fonts, fills, borders, style formats, cell formats, cell
			// styles.
			if (numberFormats.HasChildren)
				stylesheet.Append(numberFormats);
			stylesheet.Append(fonts, fills, borders,
				new S.CellStyleFormats(new S.CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }),
				cellFormats,
				new S.CellStyles(new S.CellStyle { Name = "Normal", FormatId = 0, BuiltinId = 0 }));
			return stylesheet;
		}

		/// <summary>
		/// A side without a line is written as an empty element, with no style or color.
		/// </summary>
		static S.BorderPropertiesType Side(S.BorderPropertiesType side, BorderLineStyle style, System.Drawing.Color color)
		{
			if (style != BorderLineStyle.None)
			{
				side.Style = style.ToBorderStyleValues();
				side.Append(new S.Color { Rgb = ((BiffColor)color).ToArgbHex() });
			}
			return side;
		}

		static S.Worksheet BuildWorksheet(Workbook workbook, DDSheet sheet, WorksheetPart part, bool first)
		{
			// Children are appended in worksheet schema order: dimension, views, format
			// properties, columns, data, merges, hyperlinks, margins, page setup, breaks, drawing.
			var worksheet = new S.Worksheet();
			var dimensions = sheet.GetDimensions();
			// For example, rows 0..19 and columns 0..3 give A1:D20.
			worksheet.Append(new S.SheetDimension { Reference = Reference(dimensions.rwFirst, dimensions.colFirst) + ":" + Reference(dimensions.rwLast, dimensions.colLast) });
			var view = new S.SheetView { WorkbookViewId = 0 };
			if (first)
				view.TabSelected = true;
			if (!sheet.DisplayGridLines)
				view.ShowGridLines = false;
			if ((sheet.Window2.options & Window2Flags.RightToLeft) != 0)
				view.RightToLeft = true;
			worksheet.Append(new S.SheetViews(view), new S.SheetFormatProperties { DefaultRowHeight = SpreadsheetHelper.DefaultRowHeight });

			var columns = new S.Columns();
			foreach (var width in sheet.ColInfos.Widths)
				columns.Append(new S.Column { Min = (uint)width.Key + 1, Max = (uint)width.Key + 1, Width = width.Value / 256.0, CustomWidth = true });
			if (columns.HasChildren)
				worksheet.Append(columns);

			var xfIndexes = workbook.UniqueXfIndexList;
			var sheetData = new S.SheetData();
			foreach (var biffRow in sheet.BiffRows.Rows)
			{
				var row = new S.Row { RowIndex = (uint)biffRow.Index + 1 };
				// Heights are in twips, so 300 gives 15 points. A row gets a height when it
				// differs from the default or is marked custom, but only the mark sets
				// customHeight.
				if (biffRow.m_wRowHeight != BiffRow.DefaultHeight || biffRow.HasCustomHeight)
				{
					row.Height = biffRow.m_wRowHeight / 20.0;
					row.CustomHeight = biffRow.HasCustomHeight;
				}
				foreach (var biffCell in biffRow.BiffCells.Cells)
				{
					var cell = new S.Cell { CellReference = Reference(biffRow.Index, biffCell.Column) };
					// Cells with XF index 0 get no style attribute, which reads as style 0. Other
					// cells take the entry at their XF index in the unique XF index list.
					if (biffCell.XFIndex != 0)
						cell.StyleIndex = xfIndexes[biffCell.XFIndex];
					switch (biffCell.Kind)
					{
						case BiffCell.CellKind.Number:
							// The R format writes a double that reads back to the same value, with
							// a dot as the decimal separator.
							cell.CellValue = new S.CellValue(((double)biffCell.Value).ToString("R", CultureInfo.InvariantCulture));
							break;
						case BiffCell.CellKind.Label:
							cell.DataType = S.CellValues.SharedString;
							// The cell holds a string code, and the table position comes from
							// MapCodeToIndex.
							cell.CellValue = new S.CellValue(workbook.SharedStrings.MapCodeToIndex((int)biffCell.Value).ToString(CultureInfo.InvariantCulture));
							break;
						case BiffCell.CellKind.BoolErr:
							var value = (BiffCellBoolErrValues)biffCell.Value;
							// True and False become boolean 1 or 0, and any other value is written
							// as an error string. Cells of other kinds carry no value.
							if (value == BiffCellBoolErrValues.True || value == BiffCellBoolErrValues.False)
							{
								cell.DataType = S.CellValues.Boolean;
								cell.CellValue = new S.CellValue(value == BiffCellBoolErrValues.True ? "1" : "0");
							}
							else
							{
								cell.DataType = S.CellValues.Error;
								cell.CellValue = new S.CellValue(SpreadsheetHelper.ToErrorString(value));
							}
							break;
					}
					row.Append(cell);
				}
				sheetData.Append(row);
			}
			worksheet.Append(sheetData);

			var merged = sheet.FixedMergedCells;
			if (merged != null && merged.Count > 0)
				worksheet.Append(new S.MergeCells(merged.Select(m => new S.MergeCell { Reference = Reference(m.RowFrom, m.ColumnFrom) + ":" + Reference(m.RowTo, m.ColumnTo) })));

			var hyperlinks = new S.Hyperlinks();
			foreach (var link in sheet.GetAllHyperlinks())
			{
				var hyperlink = new S.Hyperlink { Reference = Reference(link.rw, link.column) };
				// A link starting with # points inside the workbook and is stored without the #,
				// so #Sheet2!A1 becomes Sheet2!A1. Any other link becomes an external relationship
				// on the worksheet part.
				if (link.thelink.StartsWith("#"))
					hyperlink.Location = link.thelink.Substring(1);
				else
					hyperlink.Id = part.AddHyperlinkRelationship(new Uri(link.thelink, UriKind.RelativeOrAbsolute), true).Id;
				hyperlinks.Append(hyperlink);
			}
			if (hyperlinks.HasChildren)
				worksheet.Append(hyperlinks);

			var setup = sheet.PageSetup;
			// Header and footer margins are fixed at 0.3, and the other four come from the sheet's
			// page setup.
			worksheet.Append(new S.PageMargins { Left = setup.LeftMargin, Right = setup.RightMargin, Top = setup.TopMargin, Bottom = setup.BottomMargin, Header = 0.3, Footer = 0.3 },
				new S.PageSetup { PaperSize = (uint)setup.PaperSize, Orientation = setup.Orientation.ToOrientationValues(), PageOrder = setup.PrintOrder.ToPageOrderValues() });

			// Every break is written as manual, so Count and ManualBreakCount are equal.
			if (sheet.PageBreaksHorizontal.Count > 0)
				worksheet.Append(new S.RowBreaks(sheet.PageBreaksHorizontal.Select(Break)) { Count = (uint)sheet.PageBreaksHorizontal.Count, ManualBreakCount = (uint)sheet.PageBreaksHorizontal.Count });
			if (sheet.PageBreaksVertical.Count > 0)
				worksheet.Append(new S.ColumnBreaks(sheet.PageBreaksVertical.Select(Break)) { Count = (uint)sheet.PageBreaksVertical.Count, ManualBreakCount = (uint)sheet.PageBreaksVertical.Count });

			if (sheet.CountMSOObj() > 0)
				worksheet.Append(WriteDrawing(workbook, sheet, part));
			return worksheet;
		}

		static S.Break Break((ushort Position, ushort Start, ushort End) pageBreak) =>
			new S.Break { Id = pageBreak.Position, Min = pageBreak.Start, Max = pageBreak.End, ManualPageBreak = true };

		/// <summary>
		/// A1-style reference of a zero-based cell.
		/// </summary>
		internal static string Reference(int row, int column)
		{
			// Column letters use bijective base 26. Column 27 gives c = 28, then 'B' and c = 1,
			// then 'A', so row 0 yields AB1, while column 25 yields Z.
			var letters = string.Empty;
			for (int c = column + 1; c > 0; c = (c - 1) / 26)
				letters = (char)('A' + (c - 1) % 26) + letters;
			return letters + (row + 1).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The 16-bit password hash the file formats keep for modify and protection passwords, in
		/// hexadecimal.
		/// </summary>
		internal static string PasswordHash(string password)
		{
			// Characters are processed from last to first. Each step rotates the 15-bit value left
			// by one, moving bit 14 to bit 0, then XORs in the character.
			int hash = 0;
			for (int i = password.Length - 1; i >= 0; i--)
			{
				hash = ((hash >> 14) & 1) | ((hash << 1) & 0x7FFF);
				hash ^= password[i];
			}
			hash = ((hash >> 14) & 1) | ((hash << 1) & 0x7FFF);
			// A final rotation comes first, then the length and 0xCE4B are XORed in. For "a", 0x61
			// rotates to 0xC2, and 0xC2 ^ 1 ^ 0xCE4B gives CE88.
			hash ^= password.Length ^ 0xCE4B;
			return hash.ToString("X4");
		}
	}
}
