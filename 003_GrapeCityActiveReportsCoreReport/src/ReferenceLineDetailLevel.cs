namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>Whether a legacy overlay is computed over the whole list of points or for each item.</summary>
	internal enum ReferenceLineDetailLevel
	{
		List,
		Item
	}
}
