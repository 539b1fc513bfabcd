namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The equality comparer of sort definitions.
	/// </summary>
	internal class SortDefinitionEqualityComparer : EquatableComparer<ISortDefinition>
	{
		public static readonly SortDefinitionEqualityComparer _sortDefinitionEqualityComparer = new SortDefinitionEqualityComparer();
	}
}
