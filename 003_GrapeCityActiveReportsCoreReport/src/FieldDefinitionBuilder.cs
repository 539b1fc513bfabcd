/*
 * Turns a field expression into a data field definition. The expression is split into parts, the
 * first part names a field in the schema, later parts may supply a format, and the field's kind
 * picks the definition class; subclasses override CreateFieldDefinition to accept narrower kinds.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Mixins;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FieldDefinitionBuilder : IDataFieldDefinitionBuilder
	{
		/// <summary>
		/// The first matching check wins, so a field that implements both IBasicDataField and
		/// IDateFieldDefinition becomes a plain FieldDefinition; reordering the checks changes the
		/// result type.
		/// </summary>
		protected virtual IDataFieldDefinition CreateFieldDefinition( IFieldDefinition field, string format, string label )
		{
			if( field is IBasicDataField ) {
				return new FieldDefinition( field, format, label );
			}
			if( field is IDateFieldDefinition ) {
				return new DateFieldDefinition( field as IDateFieldDefinition, format, label );
			}
			if( field is INumericDataField ) {
				return new NumberDataFieldDefinition( field as INumericDataField, format, label );
			}
			if( field is IStringDataField ) {
				return new FieldDefinition( field, format, label );
			}
			if( field is IOriginalFieldSteps ) {
				return new BinDataFieldDefinition( field as IOriginalFieldSteps, format, label );
			}
			if( field is IChartDataField ) {
				return new FieldDefinition( field, format, label );
			}
			return null;
		}

		private IFieldDefinition FindField( ISchema schema, string name )
		{
			// The name is trimmed and normalized before lookup, so the schema keys must use the
			// same normalized form.
			string key = TemplateStringHelper._normalize( TemplateStringHelper._trim( name ) );
			return DictionaryExtensions.GetOrDefault<string, IFieldDefinition>( schema._fields, key );
		}

		private string GetFormat( List<string> parts, double count )
		{
			if( count >= ChartDataLoader.GetDoubleValue( 16 ) ) {
				// If the count equals the threshold, one part is the format; above it, the parts
				// from a given index on are joined with a decoded separator; below it, there is no
				// format.
				return ( count == ChartDataLoader.GetDoubleValue( 16 ) ) ? ArrayExtensions.Get<string>( parts, ChartDataLoader.GetIntValue( 1 ) ) : ArrayExtensions.Join<string>( ArrayExtensions.slice<string>( parts, ChartDataLoader.GetIntValue( 1 ) ), TextResources.DecodeText( "116,164,37", 62071 ) );
			}
			return null;
		}

		public IDataFieldDefinition _buildDataFieldDefinition( string expression, ISchema schema, string label )
		{
			// A null or empty expression gives null without touching the schema.
			if( !EnumHelpers._isNullOrEmptyString( expression ) ) {
				List<string> parts = TemplateStringHelper._split( expression, TextResources.DecodeText( "99,108", 58413 ) );
				double count = parts.Count;
				IFieldDefinition field = FindField( schema, ArrayExtensions.Get<string>( parts, ChartDataLoader.GetIntValue( 0 ) ) );
				// A name missing from the schema gives null rather than an exception.
				if( field != null && ( count >= ChartDataLoader.GetDoubleValue( 1 ) ) ) {
					string format = GetFormat( parts, count );
					return CreateFieldDefinition( field, format, label );
				}
			}
			return null;
		}

		public static readonly FieldDefinitionBuilder _dataFieldDefinitionBuilder = new FieldDefinitionBuilder();
	}
}
