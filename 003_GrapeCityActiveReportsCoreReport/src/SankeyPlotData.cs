/*
 * Turns the rows of a data source into Sankey flows for a plot definition. _initialize reads the
 * first value encoding and the Sankey category encoding, then builds a query over the source data.
 * If the value encoding has an aggregate, the query groups by the from/to field pair; otherwise it
 * selects raw rows. Each result becomes a SankeyFlow2 when the subclass's IsSameEndpoint accepts
 * its endpoints and its weight passes IsValidWeight. _points then exposes the collected flows as
 * the plot's data points.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Options;
    using System.Collections.Generic;
    
    internal abstract class SankeyPlotData : ChartSeriesBase, ISankeyFlowCollection
    {
        private System.Collections.Generic.List<ISankeyFlowDataModel> flows;
        
        public SankeyPlotData(IDataSource dataSource, IPlotDefinition2 definition) : base(dataSource, definition)
        {
            this._flows = new System.Collections.Generic.List<ISankeyFlowDataModel>();
        }
        
        public System.Collections.Generic.List<ISankeyFlowDataModel> _flows
        {
            get
            {
                return this.flows;
            }
            
            private set
            {
                this.flows = value;
            }
        }
        
        /// <summary>
        /// Decides, for each query result, whether a flow with these source and target values is
        /// kept; a flow is added only when this returns true.
        /// </summary>
        protected abstract bool IsSameEndpoint(AggregateValue sourceValue, AggregateValue targetValue);
        
        /// <summary>
        /// The result is built from _flows, so it holds nothing until _initialize has added flows.
        /// </summary>
        public override System.Collections.Generic.List<IDataPoint> _points()
        {
            return ArrayExtensions.asArray<IDataPoint>(this._flows);
        }
        
        /// <summary>
        /// Flows are appended to _flows, which is not cleared first. Nothing is added when there is
        /// no value encoding or no Sankey category encoding.
        /// </summary>
        public override void _initialize()
        {
            var definition = this._definition() as ISankeyPlotDataModel;
            var valueEncodings = definition._encodingsDefinition._valueEncodingDefinitions;
            var categoryEncoding = definition._encodingsDefinition._getSankeyCategoryEncodingDefinition();
            if (valueEncodings.Count > 0 && categoryEncoding != null)
            {
                var valueEncoding = valueEncodings[0] as IAggregatedValueEncoding;
                var aggregate = valueEncoding._getAggregate();
                var showNulls = definition._plotOption.config.showNulls;
                var showNaNs = definition._plotOption.config.showNaNs;
                var query = QueryBuilderRegistry._defaultBuildInQueryBuilders()._dataSourceQuery(this.sourceData, null, this._definition()._pluginCollection);
                // With an aggregate, each group of identical from/to pairs yields one flow.
                // Without one, each selected row yields its own flow, so repeated pairs stay
                // separate.
                if (aggregate.HasValue)
                {
                    var groupings = new List<GroupingSpec>();
                    FilterDefinition categoryFilter = categoryEncoding._excludeNulls ? FilterDefinition._categoryFilter : null;
                    ArrayExtensions.Push(groupings, new[]
                    {
                        new GroupingSpec(
                            new MultiGroupingDefinition(
                                new List<IDataFieldDefinition>
                                {
                                    categoryEncoding._fromFieldDefinition,
                                    categoryEncoding._toFieldDefinition
                                },
                                categoryEncoding._sortDefinition,
                                categoryFilter),
                            null)
                    });
                    var aggregates = new List<AggregateDefinition>();
                    // The aggregated value is stored under this composed name and read back with
                    // it below. For example, an aggregate string of Sum and a field named Amount
                    // give Sum_Amount.
                    var valueName = ValueConverter.AggregateToString(aggregate.Value) + "_" + valueEncoding._getDataFieldDefinition()._dataField.Name;
                    ArrayExtensions.Push(aggregates, new[]
                    {
                        new AggregateDefinition(valueEncoding._getDataFieldDefinition(), aggregate.Value, valueName)
                    });
                    // Text and tooltip fields are aggregated alongside the value, so they end up
                    // in the item store that each flow receives.
                    ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectTextFields()));
                    ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectTooltipFields()));
                    foreach (var node in query.groupBy(groupings).aggregate(aggregates).query().groups)
                    {
                        var slices = node._dataSlices;
                        var sourceValue = node.Item._get(categoryEncoding._fromFieldDefinition._dataField.Name);
                        var targetValue = node.Item._get(categoryEncoding._toFieldDefinition._dataField.Name);
                        var flowValue = node.Item._get(valueName);
                        var weight = this.ToWeight(flowValue);
                        // Both paths run the same two checks, endpoint check first, so
                        // IsValidWeight runs only for flows the subclass accepts.
                        if (this.IsSameEndpoint(sourceValue, targetValue) && this.IsValidWeight(weight, showNulls, showNaNs))
                        {
                            ArrayExtensions.Push(this._flows, new ISankeyFlowDataModel[]
                            {
                                new SankeyFlow2(slices, sourceValue, targetValue, flowValue, weight, node.Item)
                            });
                        }
                    }
                }
                else
                {
                    var fields = new List<DataFieldSpec>();
                    ArrayExtensions.Push(fields, new[] { new DataFieldSpec(valueEncoding._getDataFieldDefinition()) });
                    ArrayExtensions.Push(fields, new[] { new DataFieldSpec(categoryEncoding._fromFieldDefinition) });
                    ArrayExtensions.Push(fields, new[] { new DataFieldSpec(categoryEncoding._toFieldDefinition) });
                    var aggregates = new List<AggregateDefinition>();
                    ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectTextFields()));
                    ArrayExtensions.Push(aggregates, ArrayExtensions.toArray<AggregateDefinition>(this.CollectTooltipFields()));
                    foreach (var item in query.select(fields).aggregate(aggregates).query().items)
                    {
                        var sourceValue = item.Item._get(categoryEncoding._fromFieldDefinition._dataField.Name);
                        var targetValue = item.Item._get(categoryEncoding._toFieldDefinition._dataField.Name);
                        // Without aggregation, the value is read under the raw field name because
                        // no aggregate alias was defined.
                        var flowValue = item.Item._get(valueEncoding._getDataFieldDefinition()._dataField.Name);
                        var weight = this.ToWeight(flowValue);
                        if (this.IsSameEndpoint(sourceValue, targetValue) && this.IsValidWeight(weight, showNulls, showNaNs))
                        {
                            ArrayExtensions.Push(this._flows, new ISankeyFlowDataModel[]
                            {
                                new SankeyFlow2(item._dataSlices, sourceValue, targetValue, flowValue, weight, item.Item)
                            });
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Numbers are cast and ScriptDate values become their valueOf result. Booleans map to
        /// ChartDataLoader.GetDoubleValue(2). Any other type gives null, as does a null value.
        /// </summary>
        private double? ToWeight(AggregateValue value)
        {
            if (value != null)
            {
                double? weight = null;
                if (DoubleHelper.TypeOf(value) == "Number")
                {
                    weight = ((double?)value);
                }
                else if (value.Value is ScriptDate)
                {
                    var date = ((ScriptDate)value);
                    weight = date.valueOf();
                }
                else if (DoubleHelper.TypeOf(value) == "bool" || DoubleHelper.TypeOf(value) == "boolean")
                {
                    weight = ChartDataLoader.GetDoubleValue(2);
                }
                return weight;
            }
            return ((double?)null);
        }
        
        /// <summary>
        /// A null weight passes when showNulls converts to 1, and a NaN passes when showNaNs
        /// converts to 1. Otherwise the weight must be present and at least
        /// ChartDataLoader.GetDoubleValue(0). For example, a null weight with showNulls converting
        /// to any other value fails the first and last checks, and the flow is dropped unless the
        /// NaN check accepts it.
        /// </summary>
        private bool IsValidWeight(double? weight, ShowNulls showNulls, ShowNulls showNaNs)
        {
            if (!weight.HasValue && (int)showNulls == 1)
            {
                return true;
            }
            if (DoubleHelper.isNaN(weight) && (int)showNaNs == 1)
            {
                return true;
            }
            if (weight.HasValue)
            {
                var minimum = ChartDataLoader.GetDoubleValue(0);
                if (weight.GetValueOrDefault() >= minimum && weight.HasValue)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
