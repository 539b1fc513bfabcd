/*
 * Shared base for legends bound to one data field definition of type T0. It passes the field's
 * label and a format chosen by LegendFormatResolver up to LegendDefinitionBase. It also keeps the
 * field definition for subclasses and stores the aggregate, which can only be set at construction.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal abstract class FieldLegendBase<T0> : LegendDefinitionBase, DataFieldBinding
      where T0 : IDataFieldDefinition
    {    
        /// <summary>
        /// Exposed typed to subclasses, and as IDataFieldDefinition through _getFieldDefinition.
        /// </summary>
        protected readonly T0 fieldDefinition;
        
        private Aggregate aggregate;

        public FieldLegendBase(IPlotDefinition2 plotDefinition, LegendType legendType, GrapeCity.DataVisualization.Chart.LegendVisualType legendVisualType, T0 fieldDefinition, Aggregate aggregate, 
          ISortDefinition sortDefinition) : base(plotDefinition, legendType, legendVisualType, fieldDefinition._label, sortDefinition, LegendFormatResolver.Instance.ResolveFormat(fieldDefinition))
        { 
            if (fieldDefinition == null)
            {
                throw new ChartFormatException(GrapeCity.DataVisualization.Chart.ErrorCode.q, Array.Empty<Object>());
            }
            this.fieldDefinition = fieldDefinition;
            _aggregate = aggregate;
        }            

        /// <summary>
        /// Compared by MergeableNumericLegendDefinition when deciding whether two size legends
        /// merge.
        /// </summary>
        public Aggregate _aggregate
        {
            get { return aggregate; }
            private set { aggregate = value; }
        }

        public IDataFieldDefinition _getFieldDefinition()
        {
            return fieldDefinition;
        }
    }
}
