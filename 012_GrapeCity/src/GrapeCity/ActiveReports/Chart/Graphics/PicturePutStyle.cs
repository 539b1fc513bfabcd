namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Where a backdrop's picture is put in its target.
	/// </summary>
	public enum PicturePutStyle
	{
		Centered,
		Top,
		Bottom,
		Left,
		Right,
		AdjustToTarget,
		Tile
	}
}
