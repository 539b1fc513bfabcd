namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A row of a sheet: its height in twips, its options (bit 64: the height was set by hand)
	/// and its cells.
	/// </summary>
	internal class BiffRow
	{
		public const short DefaultHeight = 255;

		public BiffRow(DDSheet sheet, int index)
		{
			Sheet = sheet;
			Index = index;
			BiffCells = new BiffCellTable(this);
		}

		public DDSheet Sheet { get; }
		public int Index { get; }
		public BiffCellTable BiffCells { get; }
		public short m_wRowHeight = DefaultHeight;
		public byte m_bOptions;

		/// <summary>
		/// Marks the height as set by hand, so it is written as a custom height.
		/// </summary>
		public void SetRowHeight()
		{
			m_bOptions |= 64;
		}

		public bool HasCustomHeight => (m_bOptions & 64) != 0;
	}
}
