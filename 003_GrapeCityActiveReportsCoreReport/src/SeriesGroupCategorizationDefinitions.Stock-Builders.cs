/*
 * Resolves stock chart x axis fields. Date fields become a DateFieldDefinition, string fields
 * become a plain FieldDefinition, and any other field yields null, so a numeric column can't serve
 * as the x value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StockXDataFieldDefinitionBuilder:FieldDefinitionBuilder
	{
		protected override IDataFieldDefinition CreateFieldDefinition(IFieldDefinition field,string label,string format)
		{
			if(field is IDateFieldDefinition)
			{
				return new DateFieldDefinition(field as IDateFieldDefinition,label,format);}if(field is IStringDataField)
			{
				return new FieldDefinition(field,label,format);}return null;
		}

		public StockXDataFieldDefinitionBuilder()
		{}public static readonly StockXDataFieldDefinitionBuilder _stockXDataFieldDefinitionBuilder=new StockXDataFieldDefinitionBuilder();
	}
}
