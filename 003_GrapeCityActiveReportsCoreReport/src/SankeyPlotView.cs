/*
 * Builds the Sankey plot's node and flow views from a flow collection, after checking that the
 * flows form no cycle. The constructor validates first and then builds, so a cyclic input throws
 * before any view exists. Each distinct source or target value gets one shared node view. Flows
 * are linked into the incomes and outcomes of those nodes. Nodes are also filed into separate
 * source and target lists. At render time, BuildVisualViews hands the whole view to the default
 * layouter.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System.Collections.Generic;
    
    internal class SankeyPlotView<TContainer> : SankeyPlotViewBase<TContainer, ISankeyXyPlotDefinition, ISankeyXyNodeView, ISankeyXyFlowView>, ISankeyXyPlotView, ISankeyPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
            where TContainer : IPlotAreaView {
        
        private readonly List<ISankeyXyNodeView> _sourceNodeViews;
        
        private readonly List<ISankeyXyNodeView> _targetNodeViews;
        
        private readonly IPointStyleBuilder _pointStyleBuilder;
        
        public SankeyPlotView(TContainer seed, ISankeyXyPlotDefinition plotDefinition, ISankeyFlowCollection graph) : 
                base(seed, plotDefinition, graph) {
            this._pointStyleBuilder = new SankeyNodeStyleProcessor(false, null);
            this._sourceNodeViews = new List<ISankeyXyNodeView>();
            this._targetNodeViews = new List<ISankeyXyNodeView>();
            // Validation runs before _buildViews, so no views are created for a graph that would
            // be rejected.
            this._validateFlows(graph._flows);
            this._buildViews(graph);
        }
        
        public ISankeyXyPlotDefinition _getSankeyXyPlotDefinition() {
            return this._plotDefinition_;
        }
        
        public List<ISankeyXyNodeView> _getSourceNodeViews() {
            return this._sourceNodeViews;
        }
        
        public List<ISankeyXyNodeView> _getTargetNodeViews() {
            return this._targetNodeViews;
        }
        
        public override ISankeyPlotDataModel _getSankeyPlotDefinition() {
            return this._plotDefinition_;
        }
        
        public override void _traverseNodeView<TContext>(IViewVisitor<ISankeyNodeView, TContext> action, TContext context) {
            ViewArrayTraverser._traverseViewArray<ISankeyNodeView, ISankeyXyNodeView, TContext>(action, this._nodeViews, context);
        }
        
        public override void _traverseFlowView<TContext>(IViewVisitor<ISankeyFlowView, TContext> action, TContext context) {
            ViewArrayTraverser._traverseViewArray<ISankeyFlowView, ISankeyXyFlowView, TContext>(action, this._flowViews, context);
        }
        
        protected override void BuildVisualViews(IRenderSurface renderingContext, IRectangle axesWorkspaceInfo, IRenderState geometryContext) {
            // The base views are built first, and the layouter then positions the nodes and flows
            // of this plot.
            base.BuildVisualViews(renderingContext, axesWorkspaceInfo, geometryContext);
            SankeyLayouter._defaultLayouter._layout(renderingContext, geometryContext, this);
        }
        
        private void _validateFlows(List<ISankeyFlowDataModel> flows) {
            // A cycle, for example A→B→A, makes the flows an invalid graph and raises
            // ChartTypeException.
            if (!this._buildFlowGraph(flows).IsAcyclic()) {
                throw new ChartTypeException(GrapeCity.DataVisualization.Chart.ErrorCode.InvalidGraph, System.Array.Empty<object>());
            }
        }
        
        private FlowGraph _buildFlowGraph(List<ISankeyFlowDataModel> flows) {
            int i;
            int j;
            List<AggregateValue> _categoryNodes;
            FlowGraph _graph;
            // Node indices in the graph are positions in this list of distinct values.
            _categoryNodes = this._collectNodeValues(flows);
            _graph = new FlowGraph(_categoryNodes.Count);
            foreach (ISankeyFlowDataModel _flow in flows) {
                // _collectNodeValues added every source and target, so each lookup here finds its
                // value.
                i = ArrayExtensions.indexOf<AggregateValue>(_categoryNodes, _flow._source);
                j = ArrayExtensions.indexOf<AggregateValue>(_categoryNodes, _flow._target);
                _graph.AddEdge(i, j);
            }

            return _graph;
        }
        
        /// <summary>
        /// Collects the distinct source and target values in order of first appearance. For flows
        /// A→B and B→C the result is [A, B, C]. Each check is a linear scan, so the cost grows
        /// quadratically with the number of flows.
        /// </summary>
        private List<AggregateValue> _collectNodeValues(List<ISankeyFlowDataModel> flows) {
            List<AggregateValue> _values;
            _values = new List<AggregateValue>();
            foreach (ISankeyFlowDataModel _flow in flows) {
                AggregateValue _source;
                AggregateValue _target;
                _source = _flow._source;
                _target = _flow._target;
                if (ArrayExtensions.indexOf<AggregateValue>(_values, _source) < 0) {
                    _values.Add(_source);
                }

                if (ArrayExtensions.indexOf<AggregateValue>(_values, _target) < 0) {
                    _values.Add(_target);
                }
            }

            return _values;
        }
        
        private void _buildViews(ISankeyFlowCollection graph) {
            ISankeyXyNodeView _sourceView;
            ISankeyXyNodeView _targetView;
            foreach (ISankeyFlowDataModel flow in graph._flows) {
                // Flows with no source produce no view.
                if (flow._source == null) {
                    continue;
                }

                // Node views are created the first time a value is seen and reused after that, so
                // several flows share one node.
                _sourceView = this._findOrCreateNodeView(this._nodeViews, flow._source);
                // A missing or NaN target gives a curve flow that is attached only to its source.
                // Only the source node is recorded in that case.
                if (flow._target == null || NaNChecker.IsNaN(flow._target)) {
                    SankeyCurveFlowView _flowView = new SankeyCurveFlowView(this, flow, _sourceView, this._pointStyleBuilder);
                    _sourceView._outcomes.Add(_flowView);
                    this._flowViews.Add(_flowView);
                    this._addNodeView(_sourceView, this._sourceNodeViews);
                } else {
                    _targetView = this._findOrCreateNodeView(this._nodeViews, flow._target);
                    SankeyFlowView _xyFlowView = new SankeyFlowView(this, flow, _sourceView, _targetView, this.defaultTheme);
                    _sourceView._outcomes.Add(_xyFlowView);
                    _targetView._incomes.Add(_xyFlowView);
                    this._flowViews.Add(_xyFlowView);
                    this._addNodeView(_sourceView, this._sourceNodeViews);
                    // One node can be in both lists when it is the target of one flow and the
                    // source of another.
                    this._addNodeView(_targetView, this._targetNodeViews);
                }
            }

            // Flow views are placed in _visualViews ahead of node views.
            this._visualViews.AddRange(this._flowViews.ToArray());
            this._visualViews.AddRange(this._nodeViews.ToArray());
        }
        
        /// <summary>
        /// Matches by data-value equality rather than by reference. When no view matches, a new one
        /// is created and appended to the given list.
        /// </summary>
        private ISankeyXyNodeView _findOrCreateNodeView(List<ISankeyXyNodeView> nodeViews, AggregateValue value) {
            foreach (ISankeyXyNodeView _nodeView in nodeViews) {
                if (((IValueEquality<AggregateValue>)DataValueEqualityComparer._dataValueTypeEqualityComparer)._equalsWith(_nodeView._value, value)) {
                    return _nodeView;
                }
            }

            SankeyNodeView2 _newNodeView = new SankeyNodeView2(this, value, this.defaultNodeStyleBuilder);
            nodeViews.Add(_newNodeView);
            return _newNodeView;
        }
        
        private void _addNodeView(ISankeyXyNodeView view, List<ISankeyXyNodeView> views) {
            // The view is added only if it is not already present, so a node with several flows
            // appears once.
            if (ArrayExtensions.indexOf<ISankeyXyNodeView>(views, view) < 0) {
                views.Add(view);
            }
        }
    }
    
}
