namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Where a drawing object sits: its top-left and bottom-right cells, with offsets in 1/1024
	/// of the column width and 1/256 of the row height.
	/// </summary>
	internal struct ObjectAnchor
	{
		internal struct Options
		{
			public bool fMove;
			public bool fAutoSize;
		}

		public Options grbit;
		public int colL;
		public short dxL;
		public int rwT;
		public short dyT;
		public int colR;
		public short dxR;
		public int rwB;
		public short dyB;
	}
}
