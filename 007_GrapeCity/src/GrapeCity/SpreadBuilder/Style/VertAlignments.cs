namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Vertical alignment of cell text; the values are those of the XF record.
	/// </summary>
	public enum VertAlignments
	{
		Top = 0,
		Middle = 1,
		Bottom = 2,
		Justify = 3
	}
}
