namespace GrapeCity.SpreadBuilder.Printing
{
	/// <summary>
	/// Order in which the pages of a sheet are printed.
	/// </summary>
	public enum PagePrintOrder
	{
		DownThenOver = 0,
		OverThenDown = 1
	}
}
