/*
 * Legend definition for a number field whose data model depends on the legend option picked for
 * its legend type.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal class NumericLegendDefinition : FieldLegendBase<INumberDataFieldDefinition>, INumericFieldDefinition
    {        
        public NumericLegendDefinition(IPlotDefinition2 plotDefinition, LegendType legendType, GrapeCity.DataVisualization.Chart.LegendVisualType legendVisualType, INumberDataFieldDefinition fieldDefinition, Aggregate aggregate,
          ISortDefinition sortDefinition) : base(plotDefinition, legendType, legendVisualType, fieldDefinition, aggregate, sortDefinition)
        {
        }

        public INumberDataFieldDefinition _getNumericFieldDefinition()
        {
            return fieldDefinition;
        }

        /// <summary>
        /// Ranges take priority: an option with ranges gives a ChartLegendContainer; an option
        /// without ranges but with the gradient disabled gives a SymbolDefinitionHolder; otherwise
        /// the result is a ChartDefinitionContext.
        /// </summary>
        public override ILegend _createDataModel()
        {
			var option = _getLegendOption();
            if (option != null)
            {
                if (option.ranges != null)
                {
                    return new ChartLegendContainer(this);
                }
            }
            if (option != null)
			{
				if (!option.gradient.enabled)
				{
					return new SymbolDefinitionHolder(this);
				}
			}
            return new ChartDefinitionContext(this);
        }
    }    
}
