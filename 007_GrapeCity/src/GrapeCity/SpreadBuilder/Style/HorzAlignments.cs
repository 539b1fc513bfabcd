namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Horizontal alignment of cell text; the values are those of the XF record.
	/// </summary>
	public enum HorzAlignments
	{
		General = 0,
		Left = 1,
		Center = 2,
		Right = 3,
		Fill = 4,
		Justify = 5
	}
}
