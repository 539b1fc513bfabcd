using System;
using System.Drawing;
using GrapeCity.SpreadBuilder.Style;

namespace GrapeCity.SpreadBuilder.Cells
{
	/// <summary>
	/// A cell of a sheet: its value and format. The cell is created in the sheet when it is first
	/// given a value or a format; reading a cell that does not exist gives the defaults.
	/// </summary>
	public class DDCell
	{
		readonly DDSheet _sheet;

		internal DDCell(DDSheet sheet, int row, int column)
		{
			_sheet = sheet;
			Row = row;
			Column = column;
		}

		public int Row { get; }

		public int Column { get; }

		Workbook Book => _sheet.ParentSheets.OwnerBook;

		/// <summary>
		/// The value: a number (a date is stored as its serial number), a string, a boolean, a
		/// <see cref="BiffCellBoolErrValues"/> error, or null for a blank cell.
		/// </summary>
		public object Value
		{
			get
			{
				// Reading passes create false, so it never adds a cell.
				var cell = _sheet.GetBiffCell(Row, Column, false);
				if (cell == null || cell.Kind == BiffCell.CellKind.Blank)
					return null;
				if (cell.Kind == BiffCell.CellKind.Label)
					return Book.SharedStrings[(int)cell.Value];
				if (cell.Kind == BiffCell.CellKind.BoolErr)
				{
					var value = (BiffCellBoolErrValues)cell.Value;
					// True and False come back as booleans; any other value comes back as the
					// error value.
					return value == BiffCellBoolErrValues.True ? true : value == BiffCellBoolErrValues.False ? (object)false : value;
				}
				return cell.Value;
			}
			set
			{
				switch (value)
				{
					case null:
						_sheet.SetCellValueBlank(Row, Column);
						break;
					case string text:
						_sheet.SetCellValue(Row, Column, text);
						break;
					case bool flag:
						_sheet.SetCellValue(Row, Column, flag ? BiffCellBoolErrValues.True : BiffCellBoolErrValues.False);
						break;
					case BiffCellBoolErrValues error:
						_sheet.SetCellValue(Row, Column, error);
						break;
					case DateTime date:
						// Stored as the OLE date serial number: 2000-01-01 gives 36526.
						_sheet.SetCellValue(Row, Column, date.ToOADate());
						break;
					default:
						// Any other type must be convertible to double, or Convert throws.
						_sheet.SetCellValue(Row, Column, Convert.ToDouble(value));
						break;
				}
			}
		}

		public string Hyperlink
		{
			get => _sheet.GetHyperlink(Row, Column);
			set => _sheet.SetHyperlink(Row, Column, value);
		}

		public HorzAlignments Alignment
		{
			get => (HorzAlignments)_sheet.GetXFProp(Row, Column, XFPropID.ALIGNMENT);
			set => _sheet.SetXFProp(Row, Column, XFPropID.ALIGNMENT, (short)value);
		}

		public VertAlignments VertAlignment
		{
			get => (VertAlignments)_sheet.GetXFProp(Row, Column, XFPropID.VERTALIGNMENT);
			set => _sheet.SetXFProp(Row, Column, XFPropID.VERTALIGNMENT, (short)value);
		}

		/// <summary>
		/// Angle of the text, -90..90 degrees counterclockwise, or 255 for stacked text.
		/// </summary>
		public short TextAngle
		{
			get
			{
				var rotation = _sheet.GetXFProp(Row, Column, XFPropID.TEXTROTATION);
				// Negative angles are stored as 91..180 and turned back here: a stored 120 reads
				// as -30.
				return rotation <= 90 || rotation == 255 ? rotation : (short)(90 - rotation);
			}
			set
			{
				if ((value < -90 || value > 90) && value != 255)
					throw new ArgumentOutOfRangeException(nameof(TextAngle), value, Resources.BadArgument);
				// A stored value of 90 - value maps -30 to 120; 255 is stored as it is.
				_sheet.SetXFProp(Row, Column, XFPropID.TEXTROTATION, value >= 0 ? value : (short)(90 - value));
			}
		}

		BorderLineStyle GetBorder(Func<XFRecord, BorderLineStyle> get) => get(_sheet.GetCellXF(Row, Column));

		void SetBorder(Func<XFRecord, BorderLineStyle> get, Action<XFRecord, BorderLineStyle> set, BorderLineStyle value)
		{
			// The cell is created even when the border turns out to be unchanged.
			var cell = _sheet.GetBiffCell(Row, Column, true);
			var record = Book.XFRecords.GetModifiableXFRecord(cell.XFIndex);
			if (get(record) == value)
				return;
			// A clone is changed, so other cells sharing the record keep their border; the cell
			// then takes the index for the clone's settings.
			var clone = record.GetWritableClone();
			set(clone, value);
			cell.XFIndex = Book.XFRecords.GetXFIndex(clone);
		}

		public BorderLineStyle BorderBottomStyle
		{
			get => GetBorder(r => r.m_bdgBottom);
			set => SetBorder(r => r.m_bdgBottom, (r, v) => r.m_bdgBottom = v, value);
		}

		public BorderLineStyle BorderDiagonalStyle
		{
			get => GetBorder(r => r.m_bdgDiagonal);
			set => SetBorder(r => r.m_bdgDiagonal, (r, v) => r.m_bdgDiagonal = v, value);
		}

		public BorderLineStyle BorderLeftStyle
		{
			get => GetBorder(r => r.m_bdgLeft);
			set => SetBorder(r => r.m_bdgLeft, (r, v) => r.m_bdgLeft = v, value);
		}

		public BorderLineStyle BorderRightStyle
		{
			get => GetBorder(r => r.m_bdgRight);
			set => SetBorder(r => r.m_bdgRight, (r, v) => r.m_bdgRight = v, value);
		}

		public BorderLineStyle BorderTopStyle
		{
			get => GetBorder(r => r.m_bdgTop);
			set => SetBorder(r => r.m_bdgTop, (r, v) => r.m_bdgTop = v, value);
		}

		public BorderDiagonalStyles BorderDiagonalEnum
		{
			get => _sheet.GetBorderDiagonalEnum(Row, Column);
			set => _sheet.SetBorderDiagonalEnum(Row, Column, value);
		}

		public Color BorderBottomColor
		{
			get => (Color)_sheet.GetBorderColor(Row, Column, WhichBorder.Bottom);
			set => _sheet.SetBorderColor(Row, Column, (BiffColor)value, WhichBorder.Bottom);
		}

		public Color BorderDiagonalColor
		{
			get => (Color)_sheet.GetBorderColor(Row, Column, WhichBorder.Diagonal);
			set => _sheet.SetBorderColor(Row, Column, (BiffColor)value, WhichBorder.Diagonal);
		}

		public Color BorderLeftColor
		{
			get => (Color)_sheet.GetBorderColor(Row, Column, WhichBorder.Left);
			set => _sheet.SetBorderColor(Row, Column, (BiffColor)value, WhichBorder.Left);
		}

		public Color BorderRightColor
		{
			get => (Color)_sheet.GetBorderColor(Row, Column, WhichBorder.Right);
			set => _sheet.SetBorderColor(Row, Column, (BiffColor)value, WhichBorder.Right);
		}

		public Color BorderTopColor
		{
			get => (Color)_sheet.GetBorderColor(Row, Column, WhichBorder.Top);
			set => _sheet.SetBorderColor(Row, Column, (BiffColor)value, WhichBorder.Top);
		}

		public Color FillColor
		{
			get => _sheet.GetFillColor(Row, Column);
			set => _sheet.SetFillColor(Row, Column, value);
		}

		public Color ForeColor
		{
			get => _sheet.GetTextColor(Row, Column);
			set => _sheet.SetTextColor(Row, Column, value);
		}

		public string FontName
		{
			get => _sheet.GetFontName(Row, Column);
			set => _sheet.SetFontName(Row, Column, value);
		}

		public bool FontBold
		{
			get => _sheet.GetFontBold(Row, Column);
			set => _sheet.SetFontBold(Row, Column, value);
		}

		public bool FontItalic
		{
			get => _sheet.GetFontItalic(Row, Column);
			set => _sheet.SetFontItalic(Row, Column, value);
		}

		public bool FontStrikeOut
		{
			get => _sheet.GetFontStrikeOut(Row, Column);
			set => _sheet.SetFontStrikeOut(Row, Column, value);
		}

		/// <summary>
		/// Font size in points. Rows whose height was not set by hand grow to fit it.
		/// </summary>
		public double FontSize
		{
			get => _sheet.GetFontSize(Row, Column);
			set => _sheet.SetFontSize(Row, Column, value, true);
		}

		public FontUnderlineStyles FontUnderlineStyle
		{
			get => _sheet.GetFontUnderlineStyle(Row, Column);
			set => _sheet.SetFontUnderlineStyle(Row, Column, value);
		}

		public string NumberFormat
		{
			get => _sheet.GetFormat(Row, Column);
			set => _sheet.SetFormat(Row, Column, value);
		}

		public bool WrapText
		{
			get => _sheet.GetWrapText(Row, Column);
			set => _sheet.SetWrapText(Row, Column, value);
		}
	}
}
