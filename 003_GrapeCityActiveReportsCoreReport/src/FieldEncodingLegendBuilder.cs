/*
 * Builds legend definitions over ordinary data fields for color, shape and background color
 * encodings. The public entry classifies the encoding, casts it to the type its legend type was
 * resolved from, and hands field, label, sort and aggregate to BuildDefinition. That helper builds
 * the sort and field definitions against the plot's data schema and wraps the field in a
 * DataFieldLegendDefinition. Null means this builder declines, and the registry moves on.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal class FieldEncodingLegendBuilder : LegendBuilderBase3
    {        
        private ILegendDefinition BuildDefinition(IPlotDefinition2 plotDefinition, LegendType legendType, String field,
		  String label, ISortOrder sort, Aggregate? aggregate)
        {
            var sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(sort, plotDefinition._dataSchema,
			field, null);
            var fieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder
			._buildDataFieldDefinition(field, plotDefinition._dataSchema, label);
            // A field that the field definition builder cannot resolve gives null.
            if (fieldDefinition != null)
			{
				// Chart data fields are declined, so this builder never wraps a field of that
				// kind.
				if (fieldDefinition._dataField is IChartDataField)
				{
					return null;
				}
				// An unset aggregate goes through _toNonNullEnum with Aggregate.None as the
				// default argument.
				return new DataFieldLegendDefinition(plotDefinition, legendType, fieldDefinition,
				  EnumHelpers._toNonNullEnum(aggregate, Aggregate.None), sortDefinition);
			}
            return null;
        }

        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel encoding, IEncodingsDefinitionWritable encodings,
		  IPluginConfig config)
        {      
            var legendType = ResolveLegendType(encoding);
            if (!legendType.HasValue)
            {    
                return null;
            }
            var type = legendType.Value;
            // Size and Lightness have no case here and return null.
            switch (type)
			{
				case LegendType.Color:
				{
					if (encoding.field != null)
					{
						var options = ((IGroupedItems)encoding);
						return BuildDefinition(plotDefinition, type, encoding.field, encoding.label,
						  options.sort, options.aggregate);
					}
					break;
				}
				case LegendType.Shape:
				{
					if (encoding.field != null)
					{
						// Shape is resolved only for an AggregateEncoding that is not an
						// IGroupedItems, so this cast holds.
						var options = ((AggregateEncoding)encoding);
						return BuildDefinition(plotDefinition, type, encoding.field, encoding.label,
						  options.sort, options.aggregate);
					}
					break;
				}
				case LegendType.BackgroundColor:
				{
					if (encoding.field != null)
					{
						// BackgroundColor is resolved only when the first three type checks failed
						// and the encoding is an IAggregateSort.
						var options = ((IAggregateSort)encoding);
						return BuildDefinition(plotDefinition, type, encoding.field, encoding.label,
						  options.sort, options.aggregate);
					}
					break;
				}
			}
            return null;
        }

        public static readonly FieldEncodingLegendBuilder _legendEncodingDefinitionBuilder = new FieldEncodingLegendBuilder();
    }
}
