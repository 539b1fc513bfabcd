namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// The 8x8 pattern a HatchBrush repeats.
	/// </summary>
	public enum HatchStyle
	{
		Horizontal,
		Vertical,
		ForwardDiagonal,
		BackwardDiagonal,
		Cross,
		DiagonalCross,
		Percent05,
		Percent10,
		Percent20,
		Percent25,
		Percent30,
		Percent40,
		Percent50,
		Percent60,
		Percent70,
		Percent75,
		Percent80,
		Percent90
	}
}
