/*
 * Shared comparers for data field definitions: one for single definitions built on
 * EquatableComparer, and a ListEqualityComparer that wraps it.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataFieldDefinitionComparers : EquatableComparer<IDataFieldDefinition>
	{
		public static readonly DataFieldDefinitionComparers _dataFieldDefinitionEqualityComparer = new DataFieldDefinitionComparers();

		public static readonly ListEqualityComparer<IDataFieldDefinition> _dataFieldDefinitionArrayEqualityComparer = new ListEqualityComparer<IDataFieldDefinition>( _dataFieldDefinitionEqualityComparer );
	}
}
