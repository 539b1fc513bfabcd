/*
 * Declares sort definitions, which report ascending order and compare by value, with an
 * aggregated-field variant naming a field and an Aggregate, a builder taking an optional
 * aggregate, and a provider of a single sort value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAggregatedDataField : ISortDefinition, IValueEquatable<ISortDefinition>
    {
        IFieldDefinition _dataField { get; }

        GrapeCity.DataVisualization.Options.Aggregate _aggregate { get; }
    }

    internal interface ISortDefinition : IValueEquatable<ISortDefinition>
    {
        bool _isAscending { get; }
    }

    internal interface ISortDefinitionBuilder
    {
        ISortDefinition _buildSortDefinition(ISortOrder option, ISchema schema, string fieldName, System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate = default(System.Nullable<GrapeCity.DataVisualization.Options.Aggregate>));
    }

    internal interface ISortValueProvider
    {
        AggregateValue _getSortValue();
    }
}
