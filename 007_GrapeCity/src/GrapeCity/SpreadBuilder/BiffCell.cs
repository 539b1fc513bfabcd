namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A cell of a row: its XF index and value. A label holds its code in the workbook's shared
	/// strings.
	/// </summary>
	internal class BiffCell
	{
		internal enum CellKind
		{
			Blank,
			Number,
			Label,
			BoolErr
		}

		/// <summary>
		/// New cells take the default cell XF.
		/// </summary>
		public const ushort DefaultXFIndex = 15;

		public BiffCell(int column)
		{
			Column = column;
		}

		public int Column { get; }
		public ushort XFIndex { get; set; } = DefaultXFIndex;
		public CellKind Kind { get; set; }
		/// <summary>
		/// A double, a shared string code (int) or a BiffCellBoolErrValues, as Kind says; null
		/// when blank.
		/// </summary>
		public object Value { get; set; }
	}
}
