/*
 * A field definition whose dateDataField gives the wrapped field as IDateFieldDefinition; the
 * constructor accepts only that type, so the cast returns the field passed in.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Mixins;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DateFieldDefinition : FieldDefinition, IDateDataFieldDefinition, IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
	{
		public DateFieldDefinition( IDateFieldDefinition field, string format, string label ) : base( field, format, label )
		{
		}

		public IDateFieldDefinition dateDataField()
		{
			return _dataField as IDateFieldDefinition;
		}
	}
}
