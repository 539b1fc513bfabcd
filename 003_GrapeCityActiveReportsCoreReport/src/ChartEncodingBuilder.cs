/*
 * Builds the full set of chart encodings from an encodings option. Its overrides of
 * EncodingSetBuilder do three jobs: they supply a fresh ChartEncodingState, fill its category,
 * detail and value encodings before handing over to the base assignment, and copy every slot into
 * a CartesianEncodingsDefinition. Category and detail building go to injected builders that
 * default to the shared instances. Value encodings are tried against a fixed chain of builders
 * whose order depends on whether a category exists. The color legend falls back to a plain
 * CategoryEncoding when the base produces none.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartEncodingBuilder : EncodingSetBuilder<IEncodingsDefinitionSource, IEncodingsDefinition>
    {
        /// <summary>
        /// Set once in the constructor; a null argument is replaced by the shared default instance.
        /// </summary>
        protected readonly ICategoryEncodingBuilder<ICategoryEncodingDefinition> CategoryBuilder;
        protected readonly IDetailEncodingsBuilder DetailBuilder;

        /// <summary>
        /// ChartEncodingBuilderのコンストラクタです。
        /// </summary>
        /// <param name="categoryEncodingDefinitionBuilder"></param>
        /// <param name="detailEncodingDefinitionListBuilder"></param>
        public ChartEncodingBuilder(
            ICategoryEncodingBuilder<ICategoryEncodingDefinition> categoryEncodingDefinitionBuilder = null,
            IDetailEncodingsBuilder detailEncodingDefinitionListBuilder = null
        )
        {
            // When the arguments are null the shared builders are used, so new
            // ChartEncodingBuilder() gives the standard category and detail behaviour.
            CategoryBuilder = categoryEncodingDefinitionBuilder != null
                ? categoryEncodingDefinitionBuilder
                : CategoryEncodingDefinitionBuilder._categoryEncodingDefinitionBuilder;
            DetailBuilder =
                detailEncodingDefinitionListBuilder != null
                    ? detailEncodingDefinitionListBuilder
                    : DetailEncodingDefinitionListBuilder._detailEncodingDefinitionListBuilder;
        }

        #region Protected methodss

        protected override void AssignEncodings(
            IPlotDefinition2 context,
            IEncodingsOption definition,
            IEncodingsDefinition dataModelBuilderContext_local
        )
        {
            var result = dataModelBuilderContext_local;
            // The category must be assigned before the values are built, because
            // BuildValueEncoding reads it from this same state object to decide whether to
            // aggregate.
            result._categoryEncodingDefinition = CategoryBuilder == null
                ? null
                : CategoryBuilder._buildCategoryEncodingDefinition(
                context,
                definition.category
            );
            // The state object is passed along, but the default BuildDetailEncodings ignores it;
            // it is there for overrides.
            dataModelBuilderContext_local._detailEncodingDefinitions = BuildDetailEncodings(
                context,
                definition.details,
                dataModelBuilderContext_local
            );
            dataModelBuilderContext_local._valueEncodingDefinitions = BuildValueEncodings(
                context,
                definition.values,
                dataModelBuilderContext_local
            );
            base.AssignEncodings(
                context,
                definition,
                dataModelBuilderContext_local
            );
        }

        /// <summary>
        /// Each build gets a new state, which starts with empty detail and value lists and a null
        /// category.
        /// </summary>
        protected override IEncodingsDefinition CreateEncodings() => new ChartEncodingState();

        /// <summary>
        /// Copies ten encoding slots from the filled state into the Cartesian definition, in the
        /// order its constructor takes them.
        /// </summary>
        protected override IEncodingsDefinitionSource CreateDefinition(IEncodingsDefinition context) => new CartesianEncodingsDefinition(
            context._categoryEncodingDefinition,
            context._detailEncodingDefinitions,
            context._valueEncodingDefinitions,
            context._colorEncodingDefinition,
            context._shapeEncodingDefinition,
            context._sizeEncodingDefinition,
            context._backgroundColorEncodingDefinition,
            context._lightnessEncodingDefinition,
            context._textEncodingDefinitions,
            context._tooltipEncodingDefinitions
        );

        /// <summary>
        /// Builds one encoding per value option and drops the values that no builder accepts, so
        /// the result can be shorter than the input. An empty input gives an empty list.
        /// </summary>
        protected virtual List<IValueEncoding> BuildValueEncodings(
            IPlotDefinition2 context,
            List<IFieldAggregate> values,
            IEncodingsDefinition dataModelBuilderContext
        )
        {
            var valueEncodingDefinitions = new List<IValueEncoding>();
            foreach (var value in values)
            {
                var valueEncodingDefinition = BuildValueEncoding(
                    context,
                    value,
                    dataModelBuilderContext
                );
                if (valueEncodingDefinition != null)
                {
                    valueEncodingDefinitions.Add(valueEncodingDefinition);
                }
            }
            return valueEncodingDefinitions;
        }

        /// <summary>
        /// Tries builders in a fixed order and returns the first non-null result. Without a
        /// category, it first tries a plain field value and then an aggregate with no fixed
        /// function. With a category, or when both of those fail, it tries a Sum aggregate, then a
        /// number value, then a date value, and returns null if all of them decline. For example,
        /// once a category is set, the field builder and the null-aggregate builder are never
        /// consulted.
        /// </summary>
        protected virtual IValueEncoding BuildValueEncoding(
            IPlotDefinition2 context,
            IFieldAggregate value,
            IEncodingsDefinition dataModelBuilderContext
        )
        {
            IValueEncoding valueEncodingDefinition = null;

            // カテゴリーが指定されていなければ集約しない
            if (dataModelBuilderContext._categoryEncodingDefinition == null)
            {
                valueEncodingDefinition = FieldValueEncodingBuilder
                    ._valueEncodingDefinitionBuilder
                    ._buildValueEncodingDefinition(context, value);
                if (valueEncodingDefinition != null)
                {
                    return valueEncodingDefinition;
                }

                valueEncodingDefinition = new AggregateValueEncodingBuilder(null)._buildValueEncodingDefinition(
                    context,
                    value
                );
                if (valueEncodingDefinition != null)
                {
                    return valueEncodingDefinition;
                }
            }

            valueEncodingDefinition = new AggregateValueEncodingBuilder(Aggregate.Sum)
                ._buildValueEncodingDefinition(context, value);
            if (valueEncodingDefinition != null)
            {
                return valueEncodingDefinition;
            }

            valueEncodingDefinition = NumberValueEncodingBuilder
                ._valueEncodingDefinitionBuilder
                ._buildValueEncodingDefinition(context, value);
            if (valueEncodingDefinition != null)
            {
                return valueEncodingDefinition;
            }

            valueEncodingDefinition = DateValueEncodingBuilder
                ._valueEncodingDefinitionBuilder
                ._buildValueEncodingDefinition(context, value);
            if (valueEncodingDefinition != null)
            {
                return valueEncodingDefinition;
            }
            return null;
        }

        /// <summary>
        /// Delegates entirely to DetailBuilder; the state argument is unused here but is available
        /// to overrides.
        /// </summary>
        protected virtual List<IDetailEncoding> BuildDetailEncodings(
            IPlotDefinition2 context,
            List<IGroupSort> details,
            IEncodingsDefinition dataModelBuilderContext
        ) => DetailBuilder
            ._buildDetailEncodingDefinitions(context, details);
        #endregion Protected methodss

        /// <summary>
        /// Guarantees a legend definition. When the base returns null, a CategoryEncoding built
        /// from the context is returned instead, so this override never returns null.
        /// </summary>
        protected override ILegendDefinition BuildColorEncodingLegend(
            IPlotDefinition2 context,
                IGroupedItems definition, IEncodingsDefinition dataModelBuilderContext)
        {
            var categoryEncodingDefinition = base.BuildColorEncodingLegend(context, definition, dataModelBuilderContext);
            if (categoryEncodingDefinition == null)
            {
                var defaultCategoryEncodingDefinition = new CategoryEncoding(context);
                return defaultCategoryEncodingDefinition;
            }
            return categoryEncodingDefinition;
        }
    }
}
