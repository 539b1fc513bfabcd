namespace GrapeCity.SpreadBuilder.Style
{
	/// <summary>
	/// Which diagonal borders a cell draws.
	/// </summary>
	public enum BorderDiagonalStyles : byte
	{
		None = 0,
		Down = 1,
		Up = 2,
		Both = 3
	}
}
