namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>The axis a legacy reference line is drawn on.</summary>
	internal enum ReferenceLineAxis
	{
		Primary,
		Secondary
	}
}
