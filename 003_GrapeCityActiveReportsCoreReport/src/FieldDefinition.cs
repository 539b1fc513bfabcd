/*
 * Wraps a schema field with an optional format and a label. equalsWith treats two definitions as
 * equal when they are the same object, or when both are FieldDefinition with the same format and
 * equal underlying fields; the label is ignored.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FieldDefinition : IDataFieldDefinition, IValueEquatable<IDataFieldDefinition>
	{
		public FieldDefinition( IFieldDefinition field, string format, string label )
		{
			dataField = field;
			formatValue = format;
			// A null label falls back to field.Name, which dereferences the field only in that
			// case.
			labelValue = ( label != null ) ? label : field.Name;
		}

		public IFieldDefinition _dataField
		{
			get
			{
				return dataField;
			}
			private set
			{
				dataField = value;
			}
		}

		public string _format
		{
			get
			{
				return formatValue;
			}
			private set
			{
				formatValue = value;
			}
		}

		public string _label
		{
			get
			{
				return labelValue;
			}
			private set
			{
				labelValue = value;
			}
		}

		public bool equalsWith( IDataFieldDefinition other )
		{
			if( object.ReferenceEquals( this, other ) ) {
				return ChartDataLoader.GetIntValue( 1 ) != 0;
			}
			if( other is FieldDefinition ) {
				if( _format == ( other as FieldDefinition )._format ) {
					// Field equality is decided by the other definition's field, compared against
					// this one's.
					return ( other as FieldDefinition )._dataField.equalsWith( _dataField );
				}
				return ChartDataLoader.GetIntValue( 0 ) != 0;
			}
			return ChartDataLoader.GetIntValue( 0 ) != 0;
		}

		private IFieldDefinition dataField;

		private string formatValue;

		private string labelValue;
	}
}
