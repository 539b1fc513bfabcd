/*
 * Pairs a data field definition with an aggregate, on top of the plot definition held by the base
 * class. Both are set once in the constructor and are read back, the field through
 * _getFieldDefinition and the aggregate through a property with a private setter.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AggregatedFieldDefinition : PlotDefinitionHolder, IAggregatedFieldEncoding, EncodingDefinition, IPlotDefinitionHost
	{
		public AggregatedFieldDefinition( IPlotDefinition2 plotDefinition, IDataFieldDefinition definition, Aggregate aggregateValue ) : base( plotDefinition )
		{
			fieldDefinition = definition;
			_aggregate = aggregateValue;
		}

		protected readonly IDataFieldDefinition fieldDefinition;

		private GrapeCity.DataVisualization.Options.Aggregate aggregate;

		public GrapeCity.DataVisualization.Options.Aggregate _aggregate
		{
			get
			{
				return aggregate;
			}
			private set
			{
				aggregate = value;
			}
		}

		public IDataFieldDefinition _getFieldDefinition()
		{
			return fieldDefinition;
		}
	}
}
