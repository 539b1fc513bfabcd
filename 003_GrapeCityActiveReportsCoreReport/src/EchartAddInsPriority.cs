namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Priorities of the built-in plugins; among plugins of one type the higher priority is asked
	/// first.
	/// </summary>
	internal static class EchartAddInsPriority
	{
		public const double _defaultAxisSize = 0;
	}
}
