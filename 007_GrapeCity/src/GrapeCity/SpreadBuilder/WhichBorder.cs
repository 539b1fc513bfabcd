namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// A side of a cell border.
	/// </summary>
	internal enum WhichBorder
	{
		Left,
		Right,
		Top,
		Bottom,
		Diagonal,
		Vertical,
		Horizontal
	}
}
