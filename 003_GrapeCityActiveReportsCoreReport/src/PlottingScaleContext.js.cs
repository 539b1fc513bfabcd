/*
 * Declares the encodings that map data fields onto a plot: category, value, range, detail, x-field
 * and aggregated encodings, each tied back to its plot definition through IPlotDefinitionHost.
 * Most carry a sort definition and several add an _excludeNulls flag; multi-field variants hold a
 * list of field definitions and, for categories and multi-field details, a second sort definition
 * for data slices. Builders create each kind from a plot definition and the matching option type,
 * and detail encodings also have a builder that takes a list of IGroupSort options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IContentEncodingBuilder<T> where T : EncodingDefinition
    {
        T _buildContentEncodingDefinition(IPlotDefinition2 plotDefinition, IAggregateOnly option);
    }

    internal interface ICategoryEncoding : EncodingDefinition,
        IPlotDefinitionHost
    {
        bool _excludeNulls { get; }

        ISortDefinition _sortDefinition { get; }

        ISortDefinition _dataSliceSortDefinition { get; }

    }

    internal interface IMultiFieldCategoryEncoding : ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        System.Collections.Generic.List<IDataFieldDefinition> _dataFieldDefinitions { get; }
    }

    internal interface ICategoryEncodingBuilder<T> where T : ICategoryEncoding
    {
        T _buildCategoryEncodingDefinition(IPlotDefinition2 plotDefinition, ISortOptions option);
    }

    internal interface IValueEncoding : IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        bool _excludeNulls { get; }

        ISortDefinition _sortDefinition { get; }
    }

    /// <summary>
    /// A range encoding names two fields, a lower and an upper, in place of one.
    /// </summary>
    internal interface IRangeValueEncoding : IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        IDataFieldDefinition _lowerFieldDefinition { get; }

        IDataFieldDefinition _upperFieldDefinition { get; }
    }

    internal interface IDetailEncoding : EncodingDefinition, IPlotDefinitionHost
    {
        GrapeCity.DataVisualization.Options.Group _group { get; }

        ISortDefinition _sortDefinition { get; }
    }

    internal interface IMultiFieldDetailEncoding : IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        System.Collections.Generic.List<IDataFieldDefinition> _dataFieldDefinitions { get; }

        ISortDefinition _dataSliceSortDefinition { get; }
    }

    /// <summary>
    /// The single-field detail encoding carries _excludeNulls, which the multi-field detail
    /// encoding does not.
    /// </summary>
    internal interface ISingleFieldDetailEncoding : IDetailEncoding, EncodingDefinition, IPlotDefinitionHost
    {
        IDataFieldDefinition _dataFieldDefinition { get; }

        bool _excludeNulls { get; }
    }

    /// <summary>
    /// Links an x-axis value encoding to its data field definition; through IXAxisValueEncoding it
    /// also reaches the IXFieldEncoding.
    /// </summary>
    internal interface IXDataFieldEncoding : IXAxisValueEncoding, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        IDataFieldDefinition _getDataFieldDefinition();
    }

    internal interface IAggregatedValueEncoding : IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        IDataFieldDefinition _getDataFieldDefinition();

        /// <summary>
        /// The aggregate is nullable here but not in IAggregatedFieldEncoding, so an aggregated
        /// value encoding may carry no aggregate.
        /// </summary>
        System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> _getAggregate();
    }

    internal interface IDetailEncodingBuilder
    {
        IDetailEncoding _buildDetailEncodingDefinition(IPlotDefinition2 plotDefinition, IGroupSort option);
    }

    internal interface IDetailEncodingsBuilder
    {
        System.Collections.Generic.List<IDetailEncoding> _buildDetailEncodingDefinitions(IPlotDefinition2 plotDefinition, System.Collections.Generic.List<IGroupSort> options);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IXFieldEncoding : IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        bool _excludeNulls { get; }

        ISortDefinition _sortDefinition { get; }

        IDataFieldDefinition _getXDataFieldDefinition();
    }

    internal interface IAggregatedFieldEncoding : EncodingDefinition, IPlotDefinitionHost
    {
        GrapeCity.DataVisualization.Options.Aggregate _aggregate { get; }

        IDataFieldDefinition _getFieldDefinition();
    }

    /// <summary>
    /// Adds access to the IXFieldEncoding on top of the value encoding members.
    /// </summary>
    internal interface IXAxisValueEncoding : IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        IXFieldEncoding _getXFieldEncodingDefinition();
    }
}
