/*
 * Legend definition for a bin field, always created with visual type b, whose data model is a
 * ChartLegendContainer. It merges only with other IBinFieldDefinition descriptors, and then only
 * when the base checks pass: same plot, and the other being a LegendDefinitionBase.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal class BinLegendDefinition : FieldLegendBase<IBinDataFieldDefinition>, IBinFieldDefinition
    {        
        public BinLegendDefinition(IPlotDefinition2 plotDefinition, LegendType legendType, IBinDataFieldDefinition fieldDefinition, Aggregate aggregate, ISortDefinition sortDefinition) : 
          base(plotDefinition, legendType, GrapeCity.DataVisualization.Chart.LegendVisualType.b, fieldDefinition, aggregate, sortDefinition)
        {
        }

        public IBinDataFieldDefinition _getBinFieldDefinition()
        {
            return fieldDefinition;
        }

        public override ILegend _createDataModel()
        {
            return new ChartLegendContainer(this);
        }

        /// <summary>
        /// The same instance always merges; otherwise the other side must also expose a bin field
        /// definition before the base plot check runs.
        /// </summary>
        public override Boolean _canMergeWith(ILegendDescriptor other)
        {
            if (this == other)
            {
                return true;
            }
            if (other is IBinFieldDefinition)
            {
                return base._canMergeWith(other);
            }
            return false;
        }
    }    
}
