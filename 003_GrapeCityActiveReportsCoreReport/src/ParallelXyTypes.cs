namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelXyTypes
	{
		public const string _horizontalType = "HorizontalParallelXy";
		public const string _verticalType = "VerticalParallelXy";
	}
}
