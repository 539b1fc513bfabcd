namespace GrapeCity.SpreadBuilder.Cells
{
	/// <summary>
	/// A column of a sheet.
	/// </summary>
	public class DDColumn
	{
		readonly DDSheet _sheet;

		internal DDColumn(DDSheet sheet, short column)
		{
			_sheet = sheet;
			Column = column;
		}

		public short Column { get; }

		/// <summary>
		/// Sets the width in inches.
		/// </summary>
		public float Width
		{
			set => _sheet.SetColumnWidth(Column, value);
		}
	}
}
