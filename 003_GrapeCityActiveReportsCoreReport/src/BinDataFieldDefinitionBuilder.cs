/*
 * Narrows FieldDefinitionBuilder so that only fields implementing IOriginalFieldSteps become
 * definitions, as BinDataFieldDefinition; any other field yields null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class BinDataFieldDefinitionBuilder : FieldDefinitionBuilder
	{
		protected override IDataFieldDefinition CreateFieldDefinition( IFieldDefinition field, string format, string label )
		{
			if( field is IOriginalFieldSteps ) {
				return new BinDataFieldDefinition( ( field as IOriginalFieldSteps ), format, label );
			}
			return null;
		}

		/// <summary>
		/// One shared instance; the class holds no instance state.
		/// </summary>
		public static readonly BinDataFieldDefinitionBuilder _binDataFieldDefinitionBuilder = new BinDataFieldDefinitionBuilder();
	}
}
