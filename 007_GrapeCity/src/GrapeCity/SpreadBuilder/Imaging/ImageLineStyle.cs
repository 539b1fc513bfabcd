namespace GrapeCity.SpreadBuilder.Imaging
{
	/// <summary>
	/// Style of the line around a picture; 15 means no line.
	/// </summary>
	public enum ImageLineStyle : byte
	{
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4
	}
}
