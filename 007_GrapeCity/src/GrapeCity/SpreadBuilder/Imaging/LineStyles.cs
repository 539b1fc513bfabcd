namespace GrapeCity.SpreadBuilder.Imaging
{
	/// <summary>
	/// Dash style of a line drawn on a sheet.
	/// </summary>
	public enum LineStyles
	{
		Solid = 0,
		Dash,
		SquareDot,
		DashDot,
		LongDashDotDot,
		OldTransparent,
		RoundDot,
		LongDash,
		LongDashDot,
		SmallDash,
		SmallDashSquareDot,
		SmallDashSquareDotSquareDot,
		LooselySpacedSquareDot
	}
}
