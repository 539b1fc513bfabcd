/*
 * Turns a chart value item into a StockXFieldEncoding, which pairs an x axis field with the OHLC
 * number fields, when its type matches one of two decoded type names. Otherwise it returns null.
 * The x field is resolved by the stock x builder, which accepts date and string fields. The price
 * fields are resolved by the shared number builder, and all of them against the plot's data
 * schema. The x definition is wrapped in an XFieldEncoding that carries the same null flag as the
 * stock encoding.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StockXValueEncodingBuilder:IValueEncodingBuilder
	{
		public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition,IFieldAggregate item)
		{if((item!=null)&&(item.type==TextResources.DecodeText("",63119)))
			{IDetailSortField sortField=item as IDetailSortField;
				{
					IDataFieldDefinition x=null;IDataFieldDefinition high=null;IDataFieldDefinition low=null;IDataFieldDefinition open=null;IDataFieldDefinition close=null;

					// Each split name is first offered to the x slot while that slot is empty,
					// then to the first empty price slot whose build succeeds. A price match skips
					// the remaining slots for that name.
					foreach(var name in TemplateStringHelper._split(sortField.field,TextResources.DecodeText("",63658)))
					{if(x==null)
						{x=StockXDataFieldDefinitionBuilder._stockXDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);}

						if(high==null)
						{high=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(high!=null)
							{continue;}}

							if(low==null)
							{low=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(low!=null)
							{continue;}}

							if(open==null)
							{open=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);if(open!=null)
							{continue;}}

							if(close==null)
							{close=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(name,plotDefinition._dataSchema,null);}}

							// x, high and low are required here, and open and close may be null.
							// If this check fails, control falls through to the second type test.
							if(((x!=null)&&(high!=null))&&(low!=null))
							{
								var xField=new XFieldEncoding(plotDefinition,x,null,sortField.excludeNulls);


								return new StockXFieldEncoding(plotDefinition,xField,(INumberDataFieldDefinition)high,(INumberDataFieldDefinition)low,(INumberDataFieldDefinition)open,(INumberDataFieldDefinition)close,sortField.excludeNulls);}}}

								if((item!=null)&&(item.type==TextResources.DecodeText("",62920)))
								{IStockSeriesField stockField=item as IStockSeriesField;
					{

						IDataFieldDefinition x=StockXDataFieldDefinitionBuilder._stockXDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.x,plotDefinition._dataSchema,null);

						IDataFieldDefinition high=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.high,plotDefinition._dataSchema,null);IDataFieldDefinition low=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.low,plotDefinition._dataSchema,null);IDataFieldDefinition open=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.open,plotDefinition._dataSchema,null);IDataFieldDefinition close=NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(stockField.field.close,plotDefinition._dataSchema,null);
						// Only x is checked here, so any price definition that fails to resolve is
						// passed on as null.
						if(x!=null)
						{
							var xField=new XFieldEncoding(plotDefinition,x,null,stockField.excludeNulls);


							return new StockXFieldEncoding(plotDefinition,xField,(INumberDataFieldDefinition)high,(INumberDataFieldDefinition)low,(INumberDataFieldDefinition)open,(INumberDataFieldDefinition)close,stockField.excludeNulls);}}}

							return null;
		}

		public StockXValueEncodingBuilder()
		{}public static readonly StockXValueEncodingBuilder _valueEncodingDefinitionBuilder=new StockXValueEncodingBuilder();
	}
}
