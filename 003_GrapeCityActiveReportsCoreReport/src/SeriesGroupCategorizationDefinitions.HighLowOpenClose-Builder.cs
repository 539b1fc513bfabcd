/*
 * Turns a chart value item into an OhlcFieldEncoding when its type matches one of two decoded type
 * names, and returns null otherwise. For the first type, the item is read as an IDetailSortField
 * whose field text is split into names that fill the high, low, open and close slots in order. For
 * the second, it is read as an IStockSeriesField whose four named fields are resolved directly.
 * Every name is resolved against the plot's data schema by the shared number field builder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class OhlcValueEncodingBuilder:IValueEncodingBuilder
	{public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition,IFieldAggregate item)
		{if((item!=null)&&(item.type==TextResources.DecodeText("",58986)))
			{IDetailSortField sortField=item as IDetailSortField;IDataFieldDefinition high=null;IDataFieldDefinition low=null;IDataFieldDefinition open=null;IDataFieldDefinition close=null;foreach(string name in TemplateStringHelper._split(sortField.field,TextResources.DecodeText("",58919)))
				{if(high==null)
					{high=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(high!=null)
							{continue;}}

					if(low==null)
					{low=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(low!=null)
							{continue;}}

					if(open==null)
					{open=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(open!=null)
							{continue;}}

					if(close==null)
					{close=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);}}if((high!=null)&&(low!=null))
				{
					return new OhlcFieldEncoding(plotDefinition,(INumberDataFieldDefinition)high,(INumberDataFieldDefinition)low,(INumberDataFieldDefinition)open,(INumberDataFieldDefinition)close,sortField.excludeNulls);}}

				if((item!=null)&&(item.type==TextResources.DecodeText("",58529)))
				{IStockSeriesField stockField=item as IStockSeriesField;IDataFieldDefinition high=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.high,plotDefinition._dataSchema,null);IDataFieldDefinition low=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.low,plotDefinition._dataSchema,null);IDataFieldDefinition open=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.open,plotDefinition._dataSchema,null);IDataFieldDefinition close=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.close,plotDefinition._dataSchema,null);

					return new OhlcFieldEncoding(plotDefinition,(INumberDataFieldDefinition)high,(INumberDataFieldDefinition)low,(INumberDataFieldDefinition)open,(INumberDataFieldDefinition)close,stockField.excludeNulls);}

					return null;
		}

		public OhlcValueEncodingBuilder()
		{}public static readonly OhlcValueEncodingBuilder _valueEncodingDefinitionBuilder=new OhlcValueEncodingBuilder();
	}
}
