namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Where the line that joins a legacy plot's label to its point runs: inside or outside the point.
	/// </summary>
	internal enum TextLinePosition
	{
		Outside,
		Inside
	}
}
