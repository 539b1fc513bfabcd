namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Names of the services views hand out in queryInterface.
	/// </summary>
	internal static class ServiceName
	{
		public const string ServiceName_ColumnMarkerView = "ColumnMarkerView";
	}
}
