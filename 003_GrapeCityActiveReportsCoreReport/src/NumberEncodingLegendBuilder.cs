/*
 * Builds a mergeable numeric size legend when a bin encoding's field resolves to a number field
 * definition. Only the Size legend type is handled. Any other encoding, an encoding without a
 * field, or a field that is not an INumberDataFieldDefinition gives null, so the registry can try
 * another builder.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumberEncodingLegendBuilder : LegendBuilderBase3
    {        
        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel encoding, IEncodingsDefinitionWritable encodings, 
            IPluginConfig config)
        {
            var legendType = ResolveLegendType(encoding);
            if (!legendType.HasValue)
            {
                return null;
            }
            // Size is resolved only for a BinEncoding, which makes the cast below hold.
            if (legendType.Value == LegendType.Size)
            {
                if (encoding.field != null)
                {
                    var binEncoding = (BinEncoding)encoding;
                    var sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder
                    ._buildSortDefinition(binEncoding.sort, plotDefinition._dataSchema, binEncoding.field, null);
                    // This uses the number field builder, not the bin builder, so the same
                    // encoding can also succeed in BinEncodingLegendBuilder; registry order
                    // decides which result is used.
                    var fieldDefinition = NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder
                    ._buildDataFieldDefinition(binEncoding.field, plotDefinition._dataSchema, binEncoding.label);
                    if ((fieldDefinition != null) && (fieldDefinition is INumberDataFieldDefinition numberDefinition))
                    {
                        // MergeableNumericLegendDefinition fixes the legend type to Size itself.
                        return new MergeableNumericLegendDefinition(plotDefinition, numberDefinition,
                        EnumHelpers._toNonNullEnum(binEncoding.aggregate, Aggregate.None), sortDefinition);
                    }
                }
            }
            return null;
        }

        public static readonly NumberEncodingLegendBuilder _legendEncodingDefinitionBuilder = new NumberEncodingLegendBuilder();
    }
}
