namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Horizontal alignment as stored in an XF record.
	/// </summary>
	internal enum XFRecord8_hAlignments : ushort
	{
		General = 0,
		Left = 1,
		Center = 2,
		Right = 3,
		Fill = 4,
		Justify = 5
	}
}
