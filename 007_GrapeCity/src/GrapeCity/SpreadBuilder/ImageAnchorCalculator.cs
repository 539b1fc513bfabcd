using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Finds the cell and offset where a picture of a given size ends, from the column widths and
	/// row heights of its sheet.
	/// </summary>
	internal class ImageAnchorCalculator
	{
		readonly DDSheet _sheet;

		public ImageAnchorCalculator(DDSheet sheet)
		{
			_sheet = sheet;
		}

		/// <summary>
		/// Size of a row or column in pixels.
		/// </summary>
		public float CellPixels(int index, bool isHeight) => isHeight
			? SpreadsheetHelper.TwipsToPixels(_sheet.GetRowHeight(index))
			: SpreadsheetHelper.ColumnWidthToPixels(_sheet.ColInfos.GetColumnWidth((short)index), _sheet.ParentSheets.OwnerBook.PixelsPerChar);

		/// <param name="start">Row or column the object starts in.</param>
		/// <param name="offset">Start offset in 1/256 of the row or 1/1024 of the column.</param>
		/// <param name="size">Size of the object in pixels.</param>
		public static void Convert(ImageAnchorCalculator calculator, int start, short offset, int size, bool isHeight, out int end, out int endOffset)
		{
			int scale = isHeight ? 256 : 1024;
			end = start;
			float cell = calculator.CellPixels(end, isHeight);
			float remaining = size + offset * cell / scale;
			while (cell > 0 && remaining > cell)
			{
				remaining -= cell;
				end++;
				cell = calculator.CellPixels(end, isHeight);
			}
			endOffset = cell > 0 ? (int)(remaining / cell * scale) : 0;
		}
	}
}
