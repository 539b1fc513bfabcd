/*
 * Builder variant that accepts only fields implementing IDateFieldDefinition and turns them into
 * DateFieldDefinition; other fields give null rather than a plain definition.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Mixins;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DateFieldDefinitionBuilder : FieldDefinitionBuilder
	{
		protected override IDataFieldDefinition CreateFieldDefinition( IFieldDefinition field, string format, string label )
		{
			if( field is IDateFieldDefinition ) {
				return new DateFieldDefinition( field as IDateFieldDefinition, format, label );
			}
			return null;
		}

		/// <summary>
		/// One shared instance; the class holds no instance state.
		/// </summary>
		public static readonly DateFieldDefinitionBuilder _dateDataFieldDefinitionBuilder = new DateFieldDefinitionBuilder();
	}
}
