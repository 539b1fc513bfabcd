namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Vertical alignment as stored in an XF record.
	/// </summary>
	internal enum XFRecord8_vAlignments : ushort
	{
		Top = 0,
		Middle = 1,
		Bottom = 2,
		Justify = 3
	}
}
