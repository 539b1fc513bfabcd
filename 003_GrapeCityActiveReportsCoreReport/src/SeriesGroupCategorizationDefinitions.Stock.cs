/*
 * Extends the OHLC encoding with an x axis field encoding, which it keeps read-only and hands out
 * through IXAxisValueEncoding. The identifier and label are inherited, so they are built from the
 * price fields alone.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class StockXFieldEncoding:OhlcFieldEncoding,IStockFieldDefinitions,IValueEncoding,IEncodingLabelSource,EncodingDefinition,IPlotDefinitionHost,IXAxisValueEncoding
	{
		private readonly IXFieldEncoding xField;

		public StockXFieldEncoding(IPlotDefinition2 plotDefinition,IXFieldEncoding _xField,INumberDataFieldDefinition _highFieldDefinition,INumberDataFieldDefinition _lowFieldDefinition,INumberDataFieldDefinition _openFieldDefinition,INumberDataFieldDefinition _closeFieldDefinition,bool _includeNullSeries):base(plotDefinition,_highFieldDefinition,_lowFieldDefinition,_openFieldDefinition,_closeFieldDefinition,_includeNullSeries)
		{this.xField=_xField;
		}

		public IXFieldEncoding _getXFieldEncodingDefinition()
		{return xField;
		}
	}
}
