namespace GrapeCity.ActiveReports.BarCodes.Drawing
{
	/// <summary>
	/// The way a barcode reads on the page: its bars and text turned counterclockwise by 0, 90, 180 or 270 degrees.
	/// </summary>
	public enum Direction
	{
		LeftToRight,
		BottomToTop,
		RightToLeft,
		TopToBottom
	}
}
