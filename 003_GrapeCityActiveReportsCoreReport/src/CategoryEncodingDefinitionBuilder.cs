/*
 * Turns a category option into a CategoryEncodingDefinition. It returns null when no field is set
 * or when no data field definitions result. The category is expanded into a hierarchical field
 * list against the plot's data schema, and one sort definition is built, keyed by the first
 * field's name. That sort goes into one of two slots, depending on whether sorting should happen
 * only before grouping. A shared static instance is the default category builder for
 * ChartEncodingBuilder.
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CategoryEncodingDefinitionBuilder : ICategoryEncodingBuilder<ICategoryEncodingDefinition>
    {
        public virtual ICategoryEncodingDefinition _buildCategoryEncodingDefinition(
            IPlotDefinition2 context,
            ISortOptions category
        )
        {
            // No field means no category encoding, and ChartEncodingBuilder treats a null category
            // as a signal to try non-aggregating value encodings first.
            if (category.field == null)
            {
                return null;
            }
            var dataFieldDefinitions = DataFieldDefinitionListBuilder
                ._dataFieldDefinitionListBuilder
                ._buildHierarchicalDataFieldDefinitionList(
                    category,
                    context._dataSchema
                );
            ISortDefinition groupDefinitionForSorting = null;
            ISortDefinition groupDefinitionForSorting2 = null;
            if (dataFieldDefinitions.Count > 0)
            {
                var groupDefinition = SortDefinitionBuilder
                    ._sortDefinitionBuilder
                    ._buildSortDefinition(
                        category.sort,
                        context._dataSchema,
                        dataFieldDefinitions[0]._dataField._name,
                        default(Aggregate?)
                    );
                // Only an explicit true selects the second slot, and any other value selects the
                // first, so exactly one of the two slots is ever filled.
                if (category.onlySortBeforeGrouping == true)
                {
                    groupDefinitionForSorting2 = groupDefinition;
                }
                else
                {
                    groupDefinitionForSorting = groupDefinition;
                }
                // The date mode is kept only for a single DateTime field. A two-field hierarchy
                // such as Year plus Month, or a single numeric field, gets null instead.
                var dateMode = (dataFieldDefinitions.Count == 1 && dataFieldDefinitions[0]._dataField._type() == GrapeCity.DataVisualization.Options.DataType.DateTime) ? category.dateMode : default(DateMode?);

                return new CategoryEncodingDefinition(
                    context,
                    dataFieldDefinitions,
                    category.excludeNulls,
                    groupDefinitionForSorting,
                    groupDefinitionForSorting2,
                    dateMode
                );
            }
            return null;
        }

        #region _categoryEncodingDefinitionBuilder

        /// <summary>
        /// This shared instance is used by ChartEncodingBuilder whenever no category builder is
        /// passed to its constructor.
        /// </summary>
        public static readonly CategoryEncodingDefinitionBuilder _categoryEncodingDefinitionBuilder = new CategoryEncodingDefinitionBuilder();
        #endregion _categoryEncodingDefinitionBuilder
    }
}
