namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The wall ranges of a chart area.
	/// </summary>
	public sealed class WallRangesCollection : ItemCollection<WallRange>
	{
	}
}
