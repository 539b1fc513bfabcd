/*
 * Sort definition carrying only a direction, ascending or descending.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SimpleSortDefinition : SortDefinitionBase
	{
		public SimpleSortDefinition(bool isAscending) : base(isAscending)
		{
		}
	}
}
