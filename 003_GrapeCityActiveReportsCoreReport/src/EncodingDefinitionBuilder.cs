using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Builds the encodings of a hierarchical plot.
  /// </summary>
  internal class EncodingDefinitionBuilder :
    EncodingSetBuilder<
      IEncodingsDefinition3,
      IEncodingsDefinitionWritable2
    >
  {
    protected readonly IDetailEncodingsBuilder detailBuilder;

    public EncodingDefinitionBuilder()
    {
      detailBuilder = new CompositeDetailEncodingBuilder(
        new List<IDetailEncodingBuilder>() { SortedDetailEncodingBuilder._detailEncodingDefinitionBuilder }, true);
    }

    /// <summary>
    /// Assigns the detail encodings, the base encodings and the value encodings to the target.
    /// </summary>
    /// <param name="plotDefinition">The plot definition.</param>
    /// <param name="option">The encodings option.</param>
    /// <param name="target">The target.</param>
    protected override void AssignEncodings(
        IPlotDefinition2 plotDefinition,
        IEncodingsOption option,
        IEncodingsDefinitionWritable2 target)
    {
      target._detailEncodingDefinitions = detailBuilder == null ?
          new List<IDetailEncoding>() :
          detailBuilder._buildDetailEncodingDefinitions(plotDefinition, option.details);
      base.AssignEncodings(plotDefinition, option, target);
      target._valueEncodingDefinitions = BuildValueEncodings(plotDefinition, option.values, target);
    }

    protected override IEncodingsDefinitionWritable2 CreateEncodings() =>
      new EncodingDefinitionContainer();

    protected override IEncodingsDefinition3 CreateDefinition(IEncodingsDefinitionWritable2 encodingDefinition) =>
      new EncodingDefinitions(
        encodingDefinition._detailEncodingDefinitions,
        encodingDefinition._valueEncodingDefinitions,
        encodingDefinition._colorEncodingDefinition,
        encodingDefinition._shapeEncodingDefinition,
        encodingDefinition._sizeEncodingDefinition,
        encodingDefinition._backgroundColorEncodingDefinition,
        encodingDefinition._lightnessEncodingDefinition,
        encodingDefinition._textEncodingDefinitions,
        encodingDefinition._tooltipEncodingDefinitions);

    /// <summary>
    /// Gives the value encoding built from the first value.
    /// Gives an empty list, if there are no values.
    /// </summary>
    /// <param name="plotDefinition">The plot definition.</param>
    /// <param name="values">The values.</param>
    /// <param name="target">The target object.</param>
    /// <returns>The value encodings.</returns>
    protected List<IValueEncoding> BuildValueEncodings(
        IPlotDefinition2 plotDefinition,
        List<IFieldAggregate> values,
        IEncodingsDefinitionWritable2 target)
    {
      List<IValueEncoding> valueEncodingDefinitions = new List<IValueEncoding>();
      if (values != null)
      {
        IValueEncoding valueEncodingDefinition = null;
        if (values.Count > 0)
          valueEncodingDefinition = BuildValueEncoding(plotDefinition, values[0], target);
        if (valueEncodingDefinition != null)
          valueEncodingDefinitions.Add(valueEncodingDefinition);
      }
      return valueEncodingDefinitions;
    }

    /// <summary>
    /// Gives the value encoding of an aggregated value.
    /// </summary>
    /// <param name="plotDefinition">The plot definition.</param>
    /// <param name="dataValue">Value, for build definition.</param>
    /// <param name="target">The target object.</param>
    /// <returns>The value encoding.</returns>
    protected IValueEncoding BuildValueEncoding(IPlotDefinition2 plotDefinition, IFieldAggregate dataValue, IEncodingsDefinitionWritable2 target)
    {
      return new AggregateValueEncodingBuilder(Aggregate.Sum)._buildValueEncodingDefinition(plotDefinition, dataValue);
    }

    protected override ILegendDefinition BuildShapeEncodingLegend(IPlotDefinition2 plotDefinition, AggregateEncoding encoding,
      IEncodingsDefinitionWritable2 target) =>
      null;
    protected override ILegendDefinition BuildSizeEncodingLegend(IPlotDefinition2 plotDefinition, BinEncoding encoding,
      IEncodingsDefinitionWritable2 target) =>
      null;
    protected override ILegendDefinition BuildBackgroundColorEncodingLegend(IPlotDefinition2 plotDefinition, IAggregateSort encoding,
      IEncodingsDefinitionWritable2 target) =>
      null;
    protected override ILegendDefinition BuildColorEncodingLegend(IPlotDefinition2 plotDefinition, IGroupedItems encoding,
      IEncodingsDefinitionWritable2 target) =>
      null;
  }
}
