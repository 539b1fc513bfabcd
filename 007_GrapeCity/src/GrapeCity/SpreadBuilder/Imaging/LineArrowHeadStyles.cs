namespace GrapeCity.SpreadBuilder.Imaging
{
	/// <summary>
	/// Arrow head at the start or end of a line.
	/// </summary>
	public enum LineArrowHeadStyles : byte
	{
		None = 0,
		Normal = 1,
		Filled = 2,
		Open = 3,
		DoubleEndedFilled = 4,
		DoubleEndedOpen = 5
	}
}
