/*
 * Bin data field definition whose constructor passes the field steps, format and label unchanged
 * to its base.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class BinDataFieldDefinition
	{
		public BinDataFieldDefinition( IOriginalFieldSteps field, string format, string label ) : base( field, format, label )
		{
		}
	}
}
