/*
 * Gives the base definition's data field as IOriginalFieldSteps; binDataField returns null when
 * the field does not implement that interface.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class BinDataFieldDefinition : FieldDefinition, IBinDataFieldDefinition, IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
	{
		public IOriginalFieldSteps binDataField()
		{
			return _dataField as IOriginalFieldSteps;
		}
	}
}
