namespace GrapeCity.SpreadBuilder.Cells
{
	/// <summary>
	/// A row of a sheet.
	/// </summary>
	public class DDRow
	{
		readonly DDSheet _sheet;

		internal DDRow(DDSheet sheet, int row)
		{
			_sheet = sheet;
			Row = row;
		}

		public int Row { get; }

		/// <summary>
		/// Height in twips (1/20 point).
		/// </summary>
		public short Height
		{
			get => _sheet.GetRowHeight(Row);
			set => _sheet.SetRowHeight(Row, value);
		}

		public bool AutoSize
		{
			get => _sheet.GetRowAutoSize(Row);
			set => _sheet.SetRowAutoSize(Row, value);
		}
	}
}
