using System.Collections.Generic;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DetailCategoryEncodingBuilder : ChartEncodingBuilder
  {

    public DetailCategoryEncodingBuilder() : base(SingleCategoryEncoding.Instance, new CompositeDetailEncodingBuilder(new List<IDetailEncodingBuilder>() { DetailEncodingBuilder._detailEncodingDefinitionBuilder }, true))
    {
    }

    protected override List<IAggregatedFieldEncoding> BuildTextEncodings(IPlotDefinition2 chart, List<IAggregateOnly> dataFieldDefinitions, IEncodingsDefinition extensions)
    {
      return new List<IAggregatedFieldEncoding>();
    }

    protected override List<IValueEncoding> BuildValueEncodings(IPlotDefinition2 chart, List<IFieldAggregate> dataFieldDefinitions, IEncodingsDefinition extensions)
    {
      var ret = new List<IValueEncoding>();
      foreach (IFieldAggregate dataFieldDefinition in dataFieldDefinitions)
      {
        IValueEncoding encoding = BuildValueEncoding(chart, dataFieldDefinition, extensions);
        if (encoding != null)
        {
          ArrayExtensions.Push(ret, encoding);
        }
      }

      return ret;
    }

    /// <summary>
    /// Without a category encoding, a plain field value or an unaggregated value is tried first; otherwise the value is aggregated.
    /// </summary>
    /// <param name="chart"></param>
    /// <param name="dataFieldDefinition"></param>
    /// <param name="extensions"></param>
    /// <returns></returns>
    protected override IValueEncoding BuildValueEncoding(IPlotDefinition2 chart, IFieldAggregate dataFieldDefinition, IEncodingsDefinition extensions)
    {
      IValueEncoding ret = null;
      if (extensions._categoryEncodingDefinition == null)
      {
        ret = FieldValueEncodingBuilder._valueEncodingDefinitionBuilder._buildValueEncodingDefinition(chart, dataFieldDefinition);
        if (ret != null)
        {
          return ret;
        }

        ret = new AggregateValueEncodingBuilder(null)._buildValueEncodingDefinition(chart, dataFieldDefinition);
        if (ret != null)
        {
          return ret;
        }
      }

      return new AggregateValueEncodingBuilder(Aggregate.Sum)._buildValueEncodingDefinition(chart, dataFieldDefinition);
    }
  }

  /// <summary>
  /// Returns a category encoding definition only if it holds exactly one data field definition.
  /// </summary>
  internal class SingleCategoryEncoding : CategoryEncodingDefinitionBuilder
  {
    public static readonly SingleCategoryEncoding Instance = new SingleCategoryEncoding();

    /// <summary>
    /// Builds a single <see cref="ICategoryEncodingDefinition"/> for the provided <see cref="IPlotDefinition2"/> and <see cref="ISortOptions"/>.
    /// </summary>
    /// <param name="chart"></param>
    /// <param name="definition"></param>
    /// <returns></returns>
    public override ICategoryEncodingDefinition _buildCategoryEncodingDefinition(IPlotDefinition2 chart, ISortOptions definition)
    {
      ICategoryEncodingDefinition ret = base._buildCategoryEncodingDefinition(chart, definition);
      if (ret != null && ret._dataFieldDefinitions.Count == 1)
      {
        return ret;
      }
      return null;
    }
  }
}
