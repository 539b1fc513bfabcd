namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// How the segments of a line meet.
	/// </summary>
	internal enum LineJoin
	{
		Miter,
		Bevel,
		Round
	}
}
