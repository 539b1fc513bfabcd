/*
 * Builds a legend definition over binned data for color and size encodings. It classifies the
 * encoding with ResolveLegendType, reads the sort and aggregate settings from the matching
 * encoding type, and asks the bin field builder for a field definition over the plot's data
 * schema. A legend is produced only when that field is a bin field definition. Every other case
 * returns null, so the registry can try its next builder.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BinEncodingLegendBuilder : LegendBuilderBase3
    {
        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel encoding, IEncodingsDefinitionWritable encodings, 
            IPluginConfig config)
        {                   
            // The legend type comes from the encoding's runtime type; Shape, BackgroundColor and
            // Lightness fall through the switch and return null here.
            var legendType = ResolveLegendType(encoding);
            if (!legendType.HasValue)
            {
                return null;
            }
            var type = legendType.Value;          
            switch(type)
            {            
            case LegendType.Color:        
                // An encoding with no field gets no legend from this builder.
                if (encoding.field != null)
                {
                    // The cast holds because ResolveLegendType returns Color only for an
                    // IGroupedItems.
                    var grouped = (IGroupedItems)encoding;
                    var groupedSort = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(
                    grouped.sort, plotDefinition._dataSchema, encoding.field, null);
                    var groupedField = BinDataFieldDefinitionBuilder._binDataFieldDefinitionBuilder
                    ._buildDataFieldDefinition(encoding.field, plotDefinition._dataSchema,
                    encoding.label);
                    // Field definitions that are not bin definitions are declined here, leaving
                    // them to other builders such as the number builder for Size.
                    if ((groupedField != null) && (groupedField is IBinDataFieldDefinition groupedBinField))
                    {
                        return new BinLegendDefinition(plotDefinition, type, groupedBinField,
                        EnumHelpers._toNonNullEnum(grouped.aggregate, Aggregate.None), groupedSort);
                    }
                }
                break;
            case LegendType.Size:
                if (encoding.field != null)
                {
                    // Size is resolved only for a BinEncoding that matched neither IGroupedItems
                    // nor AggregateEncoding, so this cast holds.
                    var binEncoding = (BinEncoding)encoding;
                    var binSort = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(
                    binEncoding.sort, plotDefinition._dataSchema, encoding.field, null);
                    var binField = BinDataFieldDefinitionBuilder._binDataFieldDefinitionBuilder
                    ._buildDataFieldDefinition(encoding.field, plotDefinition._dataSchema,
                    encoding.label);
                    if ((binField != null) && (binField is IBinDataFieldDefinition binFieldDefinition))
                    {
                        return new BinLegendDefinition(plotDefinition, type, binFieldDefinition,
                        EnumHelpers._toNonNullEnum(binEncoding.aggregate, Aggregate.None), binSort);
                    }
                }
                break;
            }
            return null;
        }

        /// <summary>
        /// Single shared instance, registered in LegendBuilderRegistry.
        /// </summary>
        public static readonly BinEncodingLegendBuilder _legendEncodingDefinitionBuilder = new BinEncodingLegendBuilder();
    }
}
