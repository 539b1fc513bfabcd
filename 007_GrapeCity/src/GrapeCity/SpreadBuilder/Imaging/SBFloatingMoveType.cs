namespace GrapeCity.SpreadBuilder.Imaging
{
	/// <summary>
	/// How a floating object follows the cells under it.
	/// </summary>
	public enum SBFloatingMoveType
	{
		Move = 0,
		MoveSize = 1,
		NoMoveNoSize = 2
	}
}
