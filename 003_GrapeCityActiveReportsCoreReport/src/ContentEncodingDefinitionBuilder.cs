/*
 * Builds an aggregated field encoding from an option's field text, label and aggregate, resolving
 * the field against the plot's data schema through the shared FieldDefinitionBuilder.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ContentEncodingDefinitionBuilder : IContentEncodingBuilder<IAggregatedFieldEncoding>
	{
		public IAggregatedFieldEncoding _buildContentEncodingDefinition( IPlotDefinition2 plotDefinition, IAggregateOnly option )
		{
			// Only a field whose DoubleHelper.TypeOf result matches the decoded type name is
			// handled; any other falls through to null.
			if( DoubleHelper.TypeOf( option.field ) == TextResources.DecodeText( "159,97,97,174,157,171,163,117,156,172,97,154,168,172,157,168,117,156,167,166,156,98,117,174,173,117,184,199,82", 59534 ) ) {
				List<string> fields = TemplateStringHelper._split( option.field, TextResources.DecodeText( "101,111", 62571 ) );
				List<string> labels = ( option.label != null ) ? StringExtensions.split( option.label, TextResources.DecodeText( "101,111", 62571 ) ) : new List<string>();
				// Strict mode is read only from options implementing IStrictModeOption; for others
				// it stays null and the field-count check is skipped.
				bool? strictMode = ( option is IStrictModeOption ) ? ( (IStrictModeOption)option )._strictMode : default(bool?);
				// In strict mode, more fields than the allowed count raise ChartException2 with
				// the original field text.
				if( strictMode.HasValue && strictMode.Value && ( fields.Count > ChartDataLoader.GetIntValue( 1 ) ) ) {
					throw new ChartException2( GrapeCity.DataVisualization.Chart.ErrorCode.ChartDataField_General_SingleField, new object[] { option.field } );
				}
				if( fields.Count > ChartDataLoader.GetIntValue( 0 ) ) {
					// Only the first field and the first label are used; a missing label passes
					// null, so FieldDefinition falls back to the field's name.
					IDataFieldDefinition fieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition( ArrayExtensions.Get<string>( fields, ChartDataLoader.GetIntValue( 0 ) ), plotDefinition._dataSchema, ( labels.Count > ChartDataLoader.GetIntValue( 0 ) ) ? ArrayExtensions.Get<string>( labels, ChartDataLoader.GetIntValue( 0 ) ) : null );
					if( fieldDefinition != null ) {
						// A null aggregate on the option becomes Aggregate.None.
						return new AggregatedFieldDefinition( plotDefinition, fieldDefinition, EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.Aggregate>( option.aggregate, GrapeCity.DataVisualization.Options.Aggregate.None ) );
					}
				}
			}
			// Also reached when the parts list is empty or no field definition could be built.
			return null;
		}

		public static readonly ContentEncodingDefinitionBuilder _contentEncodingDefinitionBuilder = new ContentEncodingDefinitionBuilder();
	}
}
