/*
 * Declares a chained query builder and the grouping, sorting and filtering definitions around it.
 * Every IQueryBuilder clause method returns an IQueryBuilder, so select, groupBy, orderBy, filter
 * and aggregate calls can be chained before query() yields the DataQuery; a host creates the
 * builder from a data source and a plugin collection.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IQueryBuilder
    {
        IQueryBuilder select(System.Collections.Generic.List<DataFieldSpec> fields);

        IQueryBuilder groupBy(System.Collections.Generic.List<GroupingSpec> groupings);

        IQueryBuilder orderBy(System.Collections.Generic.List<SortSpec> sorts);

        IQueryBuilder filter(System.Collections.Generic.List<DataFieldFilter> filters);

        IQueryBuilder aggregate(System.Collections.Generic.List<AggregateDefinition> aggregates);

        DataQuery query();
    }

    internal interface IQueryBuilderHost : IInterfaceQuery
    {
        IQueryBuilder _buildQuery(IDataSource dataSource, PluginCollection pluginCollection);
    }

    /// <summary>
    /// Adds one grouping field and an optional DateMode to the sort and filter definitions shared
    /// with multi-field grouping.
    /// </summary>
    internal interface IDateGroupingDefinition : ISortFilterDefinition
    {
        IDataFieldDefinition _groupingFieldDefinition { get; }

        System.Nullable<GrapeCity.DataVisualization.Options.DateMode> _dateMode { get; }
    }

    internal interface IMultiGroupingDefinition : ISortFilterDefinition
    {
        System.Collections.Generic.List<IDataFieldDefinition> _groupingFieldDefinitions { get; }
    }

    internal interface ISortFilterDefinition
    {
        ISortDefinition _sortDefinition { get; }

        INamedTypedItem _filterDefinition { get; }
    }

    internal interface IDataSourceLoaderHost : IInterfaceQuery
    {
        void _loadDataSources(IDataSourceCollection dataSources);
    }
}
