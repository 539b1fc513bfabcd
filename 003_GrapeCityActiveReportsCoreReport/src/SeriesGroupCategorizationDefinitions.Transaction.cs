/*
 * Wraps a single number field definition as a value encoding. Its identifier is the field's data
 * field name and its label is the field's label, and both are read fresh on each call.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TransactionFieldEncoding:EncodingBase,ITransactionFieldDefinition,IValueEncoding,IEncodingLabelSource,EncodingDefinition,IPlotDefinitionHost
	{
		private INumberDataFieldDefinition transactionDataFieldDefinition;
		public TransactionFieldEncoding(IPlotDefinition2 plotDefinition,INumberDataFieldDefinition _transactionDataFieldDefinition,bool _includeNullSeries):base(plotDefinition,_includeNullSeries,null)
		{this._transactionDataFieldDefinition=_transactionDataFieldDefinition;
		}
		public INumberDataFieldDefinition _transactionDataFieldDefinition
		{
			get{return transactionDataFieldDefinition;}

			private set{transactionDataFieldDefinition=value;}
		}

		/// <summary>
		/// Throws a NullReferenceException if the encoding was constructed with a null definition.
		/// </summary>
		public override string _getIdentifier()
		{return _transactionDataFieldDefinition._dataField.Name;}

		public override string _getLabel()
		{return _transactionDataFieldDefinition._label;}
	}
}
