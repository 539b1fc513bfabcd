using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.CompoundDocument;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Writes a workbook in the binary (xls, BIFF8) format: a compound file whose Workbook stream
	/// holds the fonts, number formats, XF records, palette, styles, shared strings and the
	/// sheets with their column widths, rows, cells, merged areas, page breaks, margins, page
	/// setup and window settings. Pictures, lines and hyperlinks are not written to this format,
	/// and it is not encrypted.
	/// </summary>
	internal class BiffExporter : IExportHandler
	{
		/// <summary>
		/// Largest body one BIFF8 record may hold; the shared strings are split into CONTINUE
		/// records at this size.
		/// </summary>
		const int MaxRecordData = 8224;

		public void Export(Workbook workbook, string filePath)
		{
			using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
				Export(workbook, stream);
		}

		public void Export(Workbook workbook, Stream stream)
		{
			// Checked before anything is written, so a refused workbook leaves the stream
			// untouched.
			if (!string.IsNullOrEmpty(workbook.Security.Password))
				throw new SpreadBuilderException(Resources.XlsPasswordNotSupported);
			// The whole stream is built in memory first, because each sheet's offset is patched in
			// after the globals are written.
			var data = WriteWorkbookStream(workbook);
			using (var storage = CompoundStorage.CreateRoot())
			{
				using (var workbookStream = storage.CreateStream("Workbook"))
					workbookStream.Write(data, 0, data.Length);
				storage.WriteToStream(stream);
			}
		}

		static byte[] WriteWorkbookStream(Workbook workbook)
		{
			var output = new MemoryStream();
			var w = new BinaryWriter(output, Encoding.Unicode);
			var colors = workbook.ColorTranslationTable;
			// Palette entries are addressed from 8 on, and an index past the table falls back to
			// entry 8. For example, colors[3] = 5 gives 13.
			ushort Palette(ushort colorIndex) => (ushort)(8 + (colorIndex < colors.Length ? colors[colorIndex] : 0));

			// Type 5 opens the workbook globals.
			Bof(w, 0x0005);
			// Code page 1200 says strings are UTF-16.
			Record(w, 0x0042, r => r.Write((ushort)1200));
			Record(w, 0x003D, r =>
			{
				r.Write((ushort)0); r.Write((ushort)0); r.Write((ushort)0x4000); r.Write((ushort)0x2000);
				r.Write((ushort)0x38); r.Write((ushort)0); r.Write((ushort)0); r.Write((ushort)1); r.Write((ushort)0x258);
			});
			foreach (var font in workbook.m_fonts.Fonts)
				Record(w, 0x0031, r =>
				{
					// Points to twips: 11 pt is written as 220.
					r.Write((ushort)Math.Round(font.Height * 20));
					r.Write((ushort)((font.Italic ? 0x02 : 0) | (font.StrikeOut ? 0x08 : 0)));
					r.Write(Palette(font.ColorIndex));
					r.Write((ushort)(font.Bold ? 700 : 400));
					r.Write((ushort)0);
					r.Write((byte)font.Underline);
					r.Write((byte)0); r.Write((byte)0); r.Write((byte)0);
					ShortString(r, font.Name);
				});
			// Only custom formats are written; built-in IDs below FirstCustomId are known to the
			// reader without a record.
			foreach (var format in workbook.m_formats.AllFormats.Where(f => f.Key >= FormatTable.FirstCustomId))
				Record(w, 0x041E, r =>
				{
					r.Write(format.Key);
					r.Write((ushort)format.Value.Length);
					// The flag 1 means the string is stored as UTF-16; the length above counts
					// chars, not bytes.
					r.Write((byte)1);
					r.Write(Encoding.Unicode.GetBytes(format.Value));
				});
			var records = workbook.XFRecords;
			for (int i = 0; i < records.XFRecordCount; i++)
			{
				var xf = records.GetXFRecord(i);
				Record(w, 0x00E0, r =>
				{
					var font = workbook.XFTrans_GetFontIndexByXFIndex((ushort)i);
					// Font index 4 is never used in BIFF, so indexes of 4 and above shift up by
					// one: font 4 is written as 5.
					r.Write((ushort)(font < 4 ? font : font + 1));
					r.Write(xf.FormatID);
					// A style XF has no parent (0xFFF) and sets the style bit; a cell XF holds its
					// parent style index in the top 12 bits.
					r.Write((ushort)((xf.xfIsStyle ? 0xFFF5 : (xf.xformatRecordId << 4) | 0x0001)));
					r.Write((byte)((ushort)xf.xfhAlign | (xf.xfAtrWrapText ? 0x08 : 0) | ((ushort)xf.xfvAlign << 4)));
					r.Write((byte)xf.rotation);
					r.Write((byte)((xf.xfIndent & 0x0F) | (xf.xfAtrShrinkToFit ? 0x10 : 0)));
					// A cell XF sets all six used-attribute bits; a style XF sets none.
					r.Write((byte)(xf.xfIsStyle ? 0 : 0xFC));
					r.Write((ushort)(Line(xf.m_bdgLeft) | Line(xf.m_bdgRight) << 4 | Line(xf.m_bdgTop) << 8 | Line(xf.m_bdgBottom) << 12));
					r.Write((ushort)(Palette(xf.m_bLeftColor) | Palette(xf.m_bRightColor) << 7 | (xf.m_bdgDiagonalType & 3) << 14));
					r.Write((uint)Palette(xf.m_bTopColor) | (uint)Palette(xf.m_bBottomColor) << 7 | (uint)Palette(xf.m_bDiagColor) << 14
						| (uint)Line(xf.m_bdgDiagonal) << 21 | (uint)(xf.xfFillPattern & 0x3F) << 26);
					// The pattern color is 64 when there is no fill, else the mapped fill color;
					// the background color is always 65.
					r.Write((ushort)((xf.xfFillPattern == 0 ? 64 : Palette(xf.xfFillColorIndex)) | 65 << 7));
				});
			}
			foreach (var style in workbook.GetBuiltInStyles())
				Record(w, 0x0293, r =>
				{
					r.Write((ushort)(style.indexXF | 0x8000));
					r.Write(style.builtInStyleNo);
					r.Write(style.level);
				});
			Record(w, 0x0092, r =>
			{
				r.Write((ushort)56);
				foreach (var color in workbook.m_paletteColors.Take(56))
				{
					r.Write(color.R); r.Write(color.G); r.Write(color.B); r.Write((byte)0);
				}
			});

			var sheets = workbook.Sheets.ToList();
			var sheetPositions = new List<long>();
			foreach (var sheet in sheets)
			{
				// Position of the first body field, past the 4-byte header (type and length). It
				// is patched once the sheet's BOF offset is known.
				sheetPositions.Add(output.Position + 4);
				Record(w, 0x0085, r =>
				{
					// Placeholder for the sheet's stream offset, overwritten before the sheet is
					// written.
					r.Write(0u);
					r.Write((ushort)0);
					ShortString(r, sheet.Name);
				});
			}
			// The SST comes after the BOUNDSHEET records and before the globals' EOF, so every
			// sheet starts after all of it and the patched offsets hold.
			SharedStrings(w, workbook);
			Record(w, 0x000A, r => { });

			for (int i = 0; i < sheets.Count; i++)
			{
				// The BOUNDSHEET offset is patched with this sheet's start, then writing goes back
				// to the end.
				var start = output.Position;
				output.Position = sheetPositions[i];
				w.Write((uint)start);
				output.Position = start;
				// Only the first sheet is marked selected.
				WriteSheet(w, workbook, sheets[i], i == 0);
			}
			w.Flush();
			return output.ToArray();
		}

		/// <summary>
		/// Only the low 4 bits are kept, as each border takes a 4-bit field.
		/// </summary>
		static int Line(Style.BorderLineStyle style) => (int)style & 0x0F;

		static void WriteSheet(BinaryWriter w, Workbook workbook, DDSheet sheet, bool selected)
		{
			var xfIndexes = workbook.UniqueXfIndexList;
			// Type 0x10 opens a worksheet.
			Bof(w, 0x0010);
			PageBreaks(w, 0x001B, sheet.PageBreaksHorizontal);
			PageBreaks(w, 0x001A, sheet.PageBreaksVertical);
			var setup = sheet.PageSetup;
			Record(w, 0x0026, r => r.Write((double)setup.LeftMargin));
			Record(w, 0x0027, r => r.Write((double)setup.RightMargin));
			Record(w, 0x0028, r => r.Write((double)setup.TopMargin));
			Record(w, 0x0029, r => r.Write((double)setup.BottomMargin));
			Record(w, 0x00A1, r =>
			{
				r.Write(setup.PaperSize); r.Write((ushort)100); r.Write((ushort)1); r.Write((ushort)1); r.Write((ushort)1);
				// Bit 0 is over-then-down order and bit 1 is portrait.
				r.Write((ushort)((setup.PrintOrder == Printing.PagePrintOrder.OverThenDown ? 1 : 0) | (setup.Orientation == Printing.PagePrintOrientation.Portrait ? 2 : 0)));
				r.Write((ushort)600); r.Write((ushort)600); r.Write(0.3); r.Write(0.3); r.Write((ushort)1);
			});
			foreach (var width in sheet.ColInfos.Widths)
				Record(w, 0x007D, r =>
				{
					// Each COLINFO covers one column, so its first and last column are equal.
					r.Write((ushort)width.Key); r.Write((ushort)width.Key); r.Write(width.Value);
					r.Write((ushort)15); r.Write((ushort)0); r.Write((ushort)0);
				});
			var dimensions = sheet.GetDimensions();
			Record(w, 0x0200, r =>
			{
				// The last row and column are written one past the end: rows 0..9 give 0 and 10.
				r.Write((uint)dimensions.rwFirst); r.Write((uint)dimensions.rwLast + 1);
				r.Write((ushort)dimensions.colFirst); r.Write((ushort)(dimensions.colLast + 1)); r.Write((ushort)0);
			});
			foreach (var row in sheet.BiffRows.Rows)
				Record(w, 0x0208, r =>
				{
					r.Write((ushort)row.Index);
					// A row with no cells has a negative first column, which is written as 0.
					r.Write((ushort)Math.Max(row.BiffCells.FirstColumn, 0));
					r.Write((ushort)(row.BiffCells.LastColumn + 1));
					r.Write((ushort)row.m_wRowHeight);
					r.Write(0u);
					// Bit 0x40 marks a custom height; it is set only when the height was set by
					// hand.
					r.Write((ushort)(0x0100 | (row.HasCustomHeight ? 0x40 : 0)));
					r.Write((ushort)15);
				});
			// All ROW records are written before any cell record, so rows and cells are walked in
			// two passes.
			foreach (var row in sheet.BiffRows.Rows)
				foreach (var cell in row.BiffCells.Cells)
				{
					void Head(BinaryWriter r)
					{
						r.Write((ushort)row.Index);
						r.Write((ushort)cell.Column);
						// The cell's XF index is mapped to the position its record was written at.
						r.Write(xfIndexes[cell.XFIndex]);
					}
					switch (cell.Kind)
					{
						case BiffCell.CellKind.Number:
							Record(w, 0x0203, r => { Head(r); r.Write((double)cell.Value); });
							break;
						case BiffCell.CellKind.Label:
							// LABELSST holds the index in the SST, mapped from the string's code.
							Record(w, 0x00FD, r => { Head(r); r.Write((uint)workbook.SharedStrings.MapCodeToIndex((int)cell.Value)); });
							break;
						case BiffCell.CellKind.BoolErr:
							var value = (BiffCellBoolErrValues)cell.Value;
							var isBool = value == BiffCellBoolErrValues.True || value == BiffCellBoolErrValues.False;
							Record(w, 0x0205, r =>
							{
								Head(r);
								r.Write(isBool ? (byte)(value == BiffCellBoolErrValues.True ? 1 : 0) : (byte)value);
								// The second byte tells the reader whether the first byte is a
								// boolean (0) or an error code (1).
								r.Write((byte)(isBool ? 0 : 1));
							});
							break;
						default:
							// Any other kind is written as BLANK, carrying only row, column and
							// XF.
							Record(w, 0x0201, Head);
							break;
					}
				}
			var window = sheet.Window2;
			if (selected)
				window.options |= Window2Flags.IsSelected;
			// Changes to these flags affect only what is written; the rest of the window settings
			// pass through as stored.
			if (!sheet.DisplayGridLines)
				window.options &= ~Window2Flags.DisplayGrid;
			Record(w, 0x023E, r =>
			{
				r.Write((ushort)window.options); r.Write(window.firstVisibleRow); r.Write(window.firstVisibleColumn);
				r.Write(window.gridColor); r.Write(window.reserved); r.Write(window.previewMagnification);
				r.Write(window.normalMagnification); r.Write(0u);
			});
			var merged = sheet.FixedMergedCells;
			// At most 1026 areas per record: 2 + 1026 × 8 = 8210 bytes, under the 8224 limit.
			for (int i = 0; merged != null && i < merged.Count; i += 1026)
			{
				var part = merged.Skip(i).Take(1026).ToList();
				Record(w, 0x00E5, r =>
				{
					r.Write((ushort)part.Count);
					foreach (var area in part)
					{
						r.Write(area.RowFrom); r.Write(area.RowTo); r.Write(area.ColumnFrom); r.Write(area.ColumnTo);
					}
				});
			}
			Record(w, 0x000A, r => { });
		}

		static void PageBreaks(BinaryWriter w, ushort type, Printing.PageBreaks breaks)
		{
			// No record is written when there are no breaks.
			if (breaks.Count == 0)
				return;
			Record(w, type, r =>
			{
				r.Write((ushort)breaks.Count);
				foreach (var pageBreak in breaks)
				{
					r.Write(pageBreak.Position); r.Write(pageBreak.Start); r.Write(pageBreak.End);
				}
			});
		}

		/// <summary>
		/// The SST record; strings go on in CONTINUE records when it is full, and a string cut in
		/// two repeats its option byte at the start of the CONTINUE record.
		/// </summary>
		static void SharedStrings(BinaryWriter w, Workbook workbook)
		{
			var strings = workbook.SharedStrings.Values;
			var chunks = new List<MemoryStream> { new MemoryStream() };
			var chunk = new BinaryWriter(chunks[0]);
			// The total and the unique counts are the same, as each string is stored once.
			chunk.Write((uint)strings.Count);
			chunk.Write((uint)strings.Count);
			void NewChunk()
			{
				chunks.Add(new MemoryStream());
				chunk = new BinaryWriter(chunks[chunks.Count - 1]);
			}
			foreach (var s in strings)
			{
				// A string's 3-byte header is never split; 5 bytes leave room for the header plus
				// one char.
				if (MaxRecordData - chunk.BaseStream.Length < 5)
					NewChunk();
				chunk.Write((ushort)s.Length);
				chunk.Write((byte)1);
				var chars = 0;
				while (chars < s.Length)
				{
					// Room counts whole chars, so a single spare byte counts as none and starts a
					// new chunk.
					var room = (int)(MaxRecordData - chunk.BaseStream.Length) / 2;
					if (room == 0)
					{
						NewChunk();
						// A string cut in two repeats its option byte at the start of the
						// continued part; the new chunk then holds (8224 − 1) / 2 = 4111 chars.
						chunk.Write((byte)1);
						continue;
					}
					var count = Math.Min(room, s.Length - chars);
					chunk.Write(Encoding.Unicode.GetBytes(s.Substring(chars, count)));
					chars += count;
				}
			}
			for (int i = 0; i < chunks.Count; i++)
			{
				var data = chunks[i].ToArray();
				// The first chunk is the SST record; every following one is a CONTINUE.
				Record(w, (ushort)(i == 0 ? 0x00FC : 0x003C), r => r.Write(data));
			}
		}

		static void Bof(BinaryWriter w, ushort type) => Record(w, 0x0809, r =>
		{
			// 0x0600 marks BIFF8.
			r.Write((ushort)0x0600); r.Write(type); r.Write((ushort)0x0DBB); r.Write((ushort)0x07CC);
			r.Write(0x000100C1u); r.Write(0x00000406u);
		});

		static void ShortString(BinaryWriter r, string s)
		{
			// The length is a char count held in one byte, followed by the UTF-16 flag.
			r.Write((byte)s.Length);
			r.Write((byte)1);
			r.Write(Encoding.Unicode.GetBytes(s));
		}

		static void Record(BinaryWriter w, ushort type, Action<BinaryWriter> write)
		{
			var data = new MemoryStream();
			using (var r = new BinaryWriter(data, Encoding.Unicode, true))
				write(r);
			w.Write(type);
			// The length counts body bytes only, not the 4-byte header.
			w.Write((ushort)data.Length);
			data.WriteTo(w.BaseStream);
		}
	}
}
