/*
 * Declares aggregation contracts: an aggregator reduces a list of items, read through an
 * IValueAccessor, to one AggregateValue, either with a rule of its own or with an Aggregate passed
 * in, and a data-slice aggregator does the same for a field in a slice with an optional aggregate
 * and index.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IValueAggregator
    {
        AggregateValue _aggregate(System.Collections.Generic.List<object> items, IValueAccessor<AggregateValue> accessor);
    }

    internal interface IAggregator
    {
        AggregateValue _aggregate(GrapeCity.DataVisualization.Options.Aggregate aggregate, System.Collections.Generic.List<object> items, IValueAccessor<AggregateValue> accessor);
    }

    internal interface IAggregatorBuilderHost : IInterfaceQuery
    {
        IAggregator _buildAggregator();
    }

    internal interface IDataSliceAggregator
    {
        AggregateValue _aggregate(ISlice slice, IFieldDefinition field, System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate, System.Nullable<int> index = null);
    }
}
