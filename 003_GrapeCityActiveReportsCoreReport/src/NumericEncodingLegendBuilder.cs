/*
 * Builds a numeric legend for color encodings whose field resolves to a number field definition.
 * It reads sort and aggregate from the IGroupedItems encoding and builds the sort and number field
 * definitions against the plot's data schema. The result is wrapped in a NumericLegendDefinition
 * with visual type d. Any other legend type, a missing field, or a field that is not a number
 * definition returns null.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal class NumericEncodingLegendBuilder : LegendBuilderBase3
    {        
        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel encoding, IEncodingsDefinitionWritable encodings,
        IPluginConfig config)
        {                  
            var legendType = ResolveLegendType(encoding);
            if (!legendType.HasValue)
            {
                return null;
            }
            var type = legendType.Value;
            // Only Color is handled; every other resolved type falls through to null.
            switch(type)
            {
                case LegendType.Color:
                {
                    if (encoding.field != null)
					{
						var grouped = (IGroupedItems)encoding;
						var sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(
						  grouped.sort, plotDefinition._dataSchema, grouped.field, null);
						var fieldDefinition = NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder
						  ._buildDataFieldDefinition(grouped.field,
						  plotDefinition._dataSchema, grouped.label);
						if (fieldDefinition != null)
						{
							if (fieldDefinition is INumberDataFieldDefinition numberDefinition)
							{
								// The data model of this definition is chosen later from its
								// legend option: ranges, gradient or neither.
								return new NumericLegendDefinition(plotDefinition, type,
								  GrapeCity.DataVisualization.Chart.LegendVisualType.d, numberDefinition,
								  EnumHelpers._toNonNullEnum(grouped.aggregate,
								  Aggregate.None), sortDefinition);
							}
						}
					}
                    break;
                }
            }
            
            return null;
        }

        public static readonly NumericEncodingLegendBuilder _legendEncodingDefinitionBuilder = new NumericEncodingLegendBuilder();
    }    
}
