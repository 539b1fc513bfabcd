/*
 * Turns an item of the matching decoded type into a TransactionFieldEncoding when its split field
 * names yield both a date field and a number field. Otherwise it returns null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DateValueEncodingBuilder2:IValueEncodingBuilder
	{
		public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition,IFieldAggregate item)
		{
			if((item!=null)&&(item.type==TextResources.DecodeText("",62971)))

			{

				IDetailSortField sortField=item as IDetailSortField;

				{

					IDataFieldDefinition date=null;IDataFieldDefinition value=null;

					// A name that builds a date fills the date slot and moves on. Otherwise it is
					// tried as the number value, so only the first of each is kept.
					foreach(string name in TemplateStringHelper._split(sortField.field,TextResources.DecodeText("",57884)))
					{if(date==null)
						{date=DateFieldDefinitionBuilder._dateDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(date!=null)
								{continue;}}

						if(value==null)
						{value=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);}}

					// The date only has to exist, and the encoding keeps just the number field.
					if(((value is INumberDataFieldDefinition)&&(value!=null))&&(date!=null))
					{
						return new TransactionFieldEncoding(plotDefinition,value as INumberDataFieldDefinition,sortField.excludeNulls);}}}

						return null;
		}

		public DateValueEncodingBuilder2()
		{}public static readonly DateValueEncodingBuilder2 _valueEncodingDefinitionBuilder=new DateValueEncodingBuilder2();
	}
}
