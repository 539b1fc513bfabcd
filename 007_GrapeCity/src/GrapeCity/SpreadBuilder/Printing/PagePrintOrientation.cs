namespace GrapeCity.SpreadBuilder.Printing
{
	/// <summary>
	/// Orientation of the printed page.
	/// </summary>
	public enum PagePrintOrientation
	{
		Portrait = 0,
		Landscape = 1
	}
}
