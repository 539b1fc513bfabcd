/*
 * Turns the category field of a sankey series into a link encoding with a "from" field and a "to"
 * field. The field string is split by TemplateStringHelper. The first two parts are resolved
 * against the plot's data schema to get the two field definitions. A strict-mode flag on the
 * options chooses between two rules: strict mode throws when the part count is wrong, and
 * non-strict mode falls back to null.
 */
using System.Linq;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyCategoryEncodingDefinitionBuilder : ICategoryEncodingBuilder<ISankeyCategoryEncoding>
    {
        public ISankeyCategoryEncoding _buildCategoryEncodingDefinition(IPlotDefinition2 scope, ISortOptions categories)
        {
            IDataFieldDefinition fromDefinition = default, toDefinition = default;
            // A null or zero-length field returns null before any split, so no encoding is built
            // and nothing is thrown.
            if ((categories.field == null) || (categories.field.Length == 0)) return null;
            var fields = TemplateStringHelper._split(categories.field, "");
            if (IsStrictMode(categories))
            {
                // Strict mode requires exactly three parts, for example from, to and a third part
                // that this method never reads. Any other count, such as 2 or 4, throws
                // InvalidSankeyCategory with the raw field.
                if (fields.Count == 3)
                {
                    fromDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get(fields, 0), scope._dataSchema, null);
                    toDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get(fields, 1), scope._dataSchema, null);
                    // A part that does not resolve in the schema gives null here and is not
                    // treated as an error.
                    if ((fromDefinition != null) && (toDefinition != null)) return new SankeyLinkEncodingDefinition(scope, fromDefinition, toDefinition, categories.excludeNulls, null, null);
                    return null;
                }
                else
                {
                    throw new ChartException2(ErrorCode.InvalidSankeyCategory, categories.field);
                }
            }
            else
            {
                // Non-strict mode accepts two or more parts and ignores everything after the
                // second. A single part falls through to the final return of null.
                if (fields.Count > 1)
                {
                    var from = ArrayExtensions.Get(fields, 0) != null ? FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get(fields, 0), scope._dataSchema, null) : null;
                    var to = ArrayExtensions.Get(fields, 1) != null ? FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get(fields, 1), scope._dataSchema, null) : null;
                    if ((from != null) && (to != null)) return new SankeyLinkEncodingDefinition(scope, from, to, categories.excludeNulls, null, null);
                }
            }
            return null;
        }
        /// <summary>
        /// Returns false unless the options implement IStrictModeOption with _strictMode explicitly
        /// set to true. A null _strictMode counts as false.
        /// </summary>
        private bool IsStrictMode(ISortOptions categories)
        {
            bool multipleField = false;
            if (categories is IStrictModeOption chartFieldreference)
            {
                bool? strictMode = chartFieldreference._strictMode;
                if (!strictMode.HasValue) { multipleField = false; }
                else
                {
                    multipleField = strictMode.Value;
                }
            }
            return multipleField;
        }
        /// <summary>
        /// SankeyEncodingBuilder uses this shared instance when no category builder is passed to
        /// its constructor.
        /// </summary>
        public static readonly SankeyCategoryEncodingDefinitionBuilder _categoryEncodingDefinitionBuilder = new SankeyCategoryEncodingDefinitionBuilder();
    }
}
