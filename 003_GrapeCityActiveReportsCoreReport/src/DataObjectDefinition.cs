/*
 * Declares how a dimension holds its values and how a plot's encodings are described. An
 * IDimension has a Name and a definition, keeps a list of IDimensionValue objects and adds or
 * removes them, with removal returning a bool. Its definition supplies an encoding definition, the
 * data field definitions and a default ValueScaleType. Encodings come in a read side, produced by
 * a generic builder from a plot definition and an encodings option, and a writable side with
 * setters for the same legend encodings and for the text and tooltip lists.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IDimension
    {
        string Name { get; }

        IDimensionDefinition _getDefinition();

        System.Collections.Generic.List<IDimensionValue> _dimensionValues();

        void _addValue(IDimensionValue value);

        bool _removeValue(IDimensionValue value);
    }

    internal interface IDimensionDefinition
    {
        EncodingDefinition _getEncodingDefinition();

        IDataFieldDefinition[] _getDataFieldDefinitions();

        GrapeCity.DataVisualization.Options.ValueScaleType _getDefaultScaleType();
    }

    internal interface IDimensionValue : IInterfaceQuery
    {
        AggregateValue rawValue { get; }

        System.Collections.Generic.List<AggregateValue> Keys { get; }

        AggregateValue _getTokenValue(string token, GrapeCity.DataVisualization.Options.Aggregate aggregate);

        System.Nullable<double> _value();

        /// <summary>
        /// _value and _updatevalue both use a nullable double, so null is a valid value in both
        /// directions.
        /// </summary>
        void _updatevalue(System.Nullable<double> value);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IEncodingsDefinition2
    {
        ICategoryEncoding _getCategoryEncodingDefinition();

        ILegendDefinition _getColorEncodingDefinition();

        ILegendDefinition _getShapeEncodingDefinition();

        ILegendDefinition _getSizeEncodingDefinition();

        ILegendDefinition _getBackgroundColorEncodingDefinition();

        ILegendDefinition _getLightnessEncodingDefinition();

        System.Collections.Generic.List<IAggregatedFieldEncoding> _textEncodingDefinitions { get; }

        System.Collections.Generic.List<IAggregatedFieldEncoding> _tooltipEncodingDefinitions { get; }
    }

    internal interface IEncodingsDefinitionBuilder<T> where T : IEncodingsDefinition2
    {
        T _buildEncodingsDefinition(IPlotDefinition2 plotDefinition, IEncodingsOption option);
    }

    internal interface IEncodingsDefinitionWritable
    {
        ILegendDefinition _colorEncodingDefinition { get; set; }

        ILegendDefinition _shapeEncodingDefinition { get; set; }

        ILegendDefinition _sizeEncodingDefinition { get; set; }

        ILegendDefinition _backgroundColorEncodingDefinition { get; set; }

        ILegendDefinition _lightnessEncodingDefinition { get; set; }

        System.Collections.Generic.List<IAggregatedFieldEncoding> _textEncodingDefinitions { get; set; }

        System.Collections.Generic.List<IAggregatedFieldEncoding> _tooltipEncodingDefinitions { get; set; }
    }
}
