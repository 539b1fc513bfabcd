/*
 * Size legend for a number field that is rendered through a ChartLegendContainer and can be merged
 * with compatible numeric size legends.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal class MergeableNumericLegendDefinition : NumericLegendDefinition
    {        
        public MergeableNumericLegendDefinition(IPlotDefinition2 plotDefinition, INumberDataFieldDefinition fieldDefinition, Aggregate aggregate, ISortDefinition sortDefinition)
          : base(plotDefinition, LegendType.Size, GrapeCity.DataVisualization.Chart.LegendVisualType.b,
          fieldDefinition, aggregate, sortDefinition)
        {
        }

        public override ILegend _createDataModel()
        {
            return new ChartLegendContainer(this);
        }

        /// <summary>
        /// To merge, the other must be an INumericFieldDefinition with legend type Size and visual
        /// type b, must pass the same-plot check of LegendDefinitionBase, and must use the same
        /// aggregate. For example, two size legends on one plot stay separate when one uses
        /// Aggregate.None and the other uses any other aggregate.
        /// </summary>
        public override Boolean _canMergeWith(ILegendDescriptor other)
        {
            if (this == other) 
            {
                return true;
            }
            var numeric = other as INumericFieldDefinition;
            if (numeric == null)
            {
                return false;
            }
            if (other._legendType != LegendType.Size)
            {
                return false;
            }
            if (other._legendVisualType != GrapeCity.DataVisualization.Chart.LegendVisualType.b)
            {
                return false;
            }
            // Neither NumericLegendDefinition nor FieldLegendBase overrides this method, so the
            // check falls through to LegendDefinitionBase.
            if (!base._canMergeWith(other))
            {
                return false;
            }
            return _aggregate == numeric._aggregate;
        }
    }    
}
