/*
 * Adapts IDataSliceAggregator to the default AggregateCalculator by handing the slice, field,
 * aggregate and length to AggregateCalculator2.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Aggregates data slices with the default aggregator
	/// </summary>
	internal class OptionsAggregator : IDataSliceAggregator
	{
		public static readonly IDataSliceAggregator _defaultAggregate = new OptionsAggregator();

		/* public methods */
		public AggregateValue _aggregate(ISlice dataSlices, IFieldDefinition dataField, GrapeCity.DataVisualization.Options.Aggregate? aggregate, int? len = default)
		{
			// No aggregate requested means no value, so the data is not read.
			if (!aggregate.HasValue)
			{
				return null;
			}
			// The slice is cast with as, so one that is not an IndexedDataSource arrives as null.
			return AggregateCalculator2._defaultAggregate._aggregate(AggregateCalculator._defaultAggregator, dataSlices as IndexedDataSource, dataField, aggregate.Value, len);
		}

	}
}
