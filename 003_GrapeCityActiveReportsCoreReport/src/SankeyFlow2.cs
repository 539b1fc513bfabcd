/*
 * Holds one Sankey flow built by SankeyPlotData: the source and target category values, the flow
 * value read from the query result, and the numeric weight taken from that value. The slice and
 * item store go to the FilterableSliceView base. Every property has a private setter, so a flow
 * cannot change after it is constructed.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyFlow2 : FilterableSliceView, ISankeyFlowDataModel
    {
        private AggregateValue source;
        private AggregateValue target;
        private AggregateValue value;
        private double? weight;
        
        /// <summary>
        /// SankeyPlotData creates each flow only after its endpoints and weight have passed its
        /// checks, and the constructor stores its inputs without checking them again.
        /// </summary>
        public SankeyFlow2(ISlice slice, AggregateValue sourceValue, AggregateValue targetValue, AggregateValue flowValue, double? flowWeight, IValueStore<string, AggregateValue> item) : base(slice, item)
        {
            this._source = sourceValue;
            this._target = targetValue;
            this._value = flowValue;
            this._weight = flowWeight;
        }
        
        public AggregateValue _source
        {
            get
            {
                return this.source;
            }
            
            private set
            {
                this.source = value;
            }
        }
        
        public AggregateValue _target
        {
            get
            {
                return this.target;
            }
            
            private set
            {
                this.target = value;
            }
        }
        
        public AggregateValue _value
        {
            get
            {
                return this.value;
            }
            
            private set
            {
                this.value = value;
            }
        }
        
        /// <summary>
        /// Null when the flow value was null or had a type that ToWeight does not convert.
        /// </summary>
        public double? _weight
        {
            get
            {
                return this.weight;
            }
            
            private set
            {
                this.weight = value;
            }
        }
    }
}
