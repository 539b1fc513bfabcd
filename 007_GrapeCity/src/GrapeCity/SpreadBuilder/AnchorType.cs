namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// How a picture follows the cells it is anchored to.
	/// </summary>
	public enum AnchorType
	{
		MoveWithCells = 0,
		MoveOnly = 1,
		Absolute = 2
	}
}
