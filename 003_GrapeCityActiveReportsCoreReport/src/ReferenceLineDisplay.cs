namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>Whether a legacy overlay is drawn on the axis or in the plot.</summary>
	internal enum ReferenceLineDisplay
	{
		Plot,
		Axis
	}
}
