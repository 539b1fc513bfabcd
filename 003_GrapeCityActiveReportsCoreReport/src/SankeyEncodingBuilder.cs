/*
 * Builds the encoding definitions for a sankey plot from its encodings option. CreateEncodings
 * supplies a mutable SankeyEncodingSet. AssignEncodings fills in the category link encoding, the
 * detail list and the value list, then hands the set to the base builder. CreateDefinition copies
 * every slot of the set into a SankeyEncodingDefinition. No legend is produced for color, shape,
 * size, background color or lightness.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyEncodingBuilder : EncodingSetBuilder<ISankeyEncodings, IMutableSankeyEncodings>
    {
        protected readonly ICategoryEncodingBuilder<ISankeyCategoryEncoding> categoryEncodingBuilder;
        /// <summary>
        /// If the argument is null, the shared SankeyCategoryEncodingDefinitionBuilder is used, so
        /// this field is set to a builder after construction.
        /// </summary>
        public SankeyEncodingBuilder(ICategoryEncodingBuilder<ISankeyCategoryEncoding> chartSankeyCategoryEncodingDefinitionBuilder = null) { this.categoryEncodingBuilder = chartSankeyCategoryEncodingDefinitionBuilder != null ? chartSankeyCategoryEncodingDefinitionBuilder : SankeyCategoryEncodingDefinitionBuilder._categoryEncodingDefinitionBuilder; }
        protected override IMutableSankeyEncodings CreateEncodings() { return new SankeyEncodingSet(); }
        protected override ISankeyEncodings CreateDefinition(IMutableSankeyEncodings container) { return new SankeyEncodingDefinition(container._sankeyCategoryEncodingDefinition, container._detailEncodingDefinitions, container._valueEncodingDefinitions, container._colorEncodingDefinition, container._sizeEncodingDefinition, container._shapeEncodingDefinition, container._backgroundColorEncodingDefinition, container._lightnessEncodingDefinition, container._textEncodingDefinitions, container._tooltipEncodingDefinitions); }
        /// <summary>
        /// The category encoding comes from seriesDefinition.category, and it is null when the
        /// builder rejects the field without throwing. The sankey slots are assigned before
        /// base.AssignEncodings receives the set.
        /// </summary>
        protected override void AssignEncodings(IPlotDefinition2 scope, IEncodingsOption seriesDefinition, IMutableSankeyEncodings container) { var chart = container; chart._sankeyCategoryEncodingDefinition = categoryEncodingBuilder != null ? categoryEncodingBuilder._buildCategoryEncodingDefinition(scope, seriesDefinition.category) : null; container._detailEncodingDefinitions = BuildDetailEncodingDefinitions(scope, seriesDefinition.details, container); container._valueEncodingDefinitions = BuildValueEncodingDefinitions(scope, seriesDefinition.values, container); base.AssignEncodings(scope, seriesDefinition, container); }
        /// <summary>
        /// This always returns an empty list, whatever the details contain, so sankey encodings
        /// never carry detail encodings.
        /// </summary>
        protected List<IDetailEncoding> BuildDetailEncodingDefinitions(IPlotDefinition2 scope, List<IGroupSort> details, IMutableSankeyEncodings container) { return new List<IDetailEncoding>(); }
        /// <summary>
        /// Values keep their order, and any value whose definition builds to null is dropped. For
        /// example, three values with one unresolvable give a list of two.
        /// </summary>
        protected List<IValueEncoding> BuildValueEncodingDefinitions(IPlotDefinition2 scope, List<IFieldAggregate> values, IMutableSankeyEncodings container) { var chartValueEncodingDefinitions = new List<IValueEncoding>(); foreach (var value in values) { var chartValueEncodingDefinition = BuildValueEncodingDefinition(scope, value, container); if (chartValueEncodingDefinition != null) { ArrayExtensions.Push(chartValueEncodingDefinitions, chartValueEncodingDefinition); } } return chartValueEncodingDefinitions; }
        /// <summary>
        /// A new AggregateValueEncodingBuilder is created for each value, with no default
        /// aggregate.
        /// </summary>
        protected IValueEncoding BuildValueEncodingDefinition(IPlotDefinition2 scope, IFieldAggregate valueDefinition, IMutableSankeyEncodings container) { var chartValueEncodingDefinition = new AggregateValueEncodingBuilder(default(Nullable<Aggregate>))._buildValueEncodingDefinition(scope, valueDefinition); return chartValueEncodingDefinition; }
        /// <summary>
        /// All five legend overrides return null, so the color, shape, size, background-color and
        /// lightness encodings get no legend.
        /// </summary>
        protected override ILegendDefinition BuildColorEncodingLegend(IPlotDefinition2 scope, IGroupedItems baselineDefinition, IMutableSankeyEncodings container) { return null; }
        protected override ILegendDefinition BuildShapeEncodingLegend(IPlotDefinition2 scope, AggregateEncoding colorDefinition, IMutableSankeyEncodings container) { return null; }
        protected override ILegendDefinition BuildSizeEncodingLegend(IPlotDefinition2 scope, BinEncoding sizeDefinition, IMutableSankeyEncodings container) { return null; }
        protected override ILegendDefinition BuildBackgroundColorEncodingLegend(IPlotDefinition2 scope, IAggregateSort backgroundColorDefinition, IMutableSankeyEncodings container) { return null; }
        protected override ILegendDefinition BuildLightnessEncodingLegend(IPlotDefinition2 scope, ColorEncoding lightnessDefinition, IMutableSankeyEncodings container) { return null; }
    }
}
