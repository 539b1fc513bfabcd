namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The window settings of a sheet.
	/// </summary>
	internal struct Window2Record
	{
		public Window2Flags options;
		public ushort firstVisibleRow;
		public ushort firstVisibleColumn;
		public ushort gridColor;
		public ushort reserved;
		public ushort previewMagnification;
		public ushort normalMagnification;
	}
}
