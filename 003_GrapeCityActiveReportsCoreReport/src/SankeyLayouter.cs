/*
 * Lays out a Sankey plot inside its container rectangle by grouping nodes into columns by their
 * depth along incoming flows. It then picks one vertical scale, in pixels per unit of weight, that
 * lets the heaviest column fit, and uses it to set each node's bounds and each flow's width and
 * end points. _layout runs these steps in a fixed order: grouping, scale, curve widths, node
 * bounds, then a second pass that restacks flow attachment points by the vertical order of the
 * nodes at their other ends. Columns are placed left to right because centering a column reads
 * start points set while placing earlier columns.
 */
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyLayouter
    {
        public void _layout(IRenderSurface _renderingContext, IRenderState _plotDefinition, ISankeyXyPlotView _sankeyPlot)
        {
            var _nodeCountInRow = ComputeNodeCountInRow(_sankeyPlot);         
            var _containerRectangle = _sankeyPlot._rectangle();       
            var _nodeWidth = _getNodeWidth(_sankeyPlot._getSankeyXyPlotDefinition());
            var _nodeGap = _getGrapWidth(_sankeyPlot._getSankeyXyPlotDefinition());

            // Horizontal space between adjacent columns. For example, a width of 500 with 3
            // columns of width 20 gives floor((500 - 60) / 2) = 220.
            var _gap = MathHelper.floor((_containerRectangle.width - _nodeCountInRow.Count * _nodeWidth) / (_nodeCountInRow.Count - 1));
            var _layerHeight = ComputeCorrectLayerHeight(_nodeCountInRow, _containerRectangle.height, _nodeGap);

            foreach(var _flowView in _sankeyPlot._flowViews)
            {
                // Curve widths must be set before node bounds, because ComputeLayerCenter reads
                // them. For example, a shown weight of 4 at scale 10 draws a curve 40 wide.
                _flowView._setCurveWidth(_flowView._getShowWeight() * _layerHeight);
            }

            if (_nodeCountInRow.Count > 0)
            {
                UpdateBoundsOfNodes(_renderingContext, _plotDefinition, _containerRectangle, _nodeCountInRow, _layerHeight, _nodeGap, _nodeWidth, _gap);
                UpdateDirectionOfLinks(_sankeyPlot , _layerHeight);
            }
        }                

        /// <summary>
        /// Builds one NodeGroup per depth tag, creating it the first time that tag appears. Nodes
        /// without outcomes share tag -1, which RetouchRowTags moves to the last index before the
        /// groups are sorted into ascending column order.
        /// </summary>
        List<NodeGroup> ComputeNodeCountInRow(ISankeyXyPlotView _plot)
        {
            var _nodeCountInRow = new List<NodeGroup>();
            foreach (var nodeView in _plot._nodeViews)
            {
                var dataTag = ComputeTagNodeInRow(nodeView);
                NodeGroup _rowData = PolygonHelper.FindFirst(_nodeCountInRow, i => i.Index == dataTag);
                if (_rowData == null)
                {
                    _rowData = new NodeGroup(dataTag);
                    _nodeCountInRow.Push(_rowData);
                }

                _rowData.Members.Push(nodeView);  
                               
            }

            RetouchRowTags(_nodeCountInRow);

            ArrayExtensions.Sort(_nodeCountInRow, (a, b) => a.Index - b.Index);
           
            return _nodeCountInRow;
        }

        /// <summary>
        /// Finds depth recursively. A node with no outcomes returns -1, and any other node returns
        /// one more than the highest tag among its income sources, or 0 if it has no incomes. For
        /// example, in A→B→C, A is 0, B is 1 and C is -1, so C goes in the last column.
        /// </summary>
        int ComputeTagNodeInRow(ISankeyXyNodeView node)
        {
           
            if (node._outcomes.Count == 0)
            {
                return -1;
            }

            int maxTagByTarget = 0;
         
            foreach (ISankeyXyFlowView income in node._incomes)
            {
                int k = ComputeTagNodeInRow(income._source);
                if ( k >= maxTagByTarget)
                {
                    maxTagByTarget = k + 1;
                }            
            }
            return maxTagByTarget;
        }

        void RetouchRowTags(List<NodeGroup> _nodeCountInRow)
        {

            // Turns the sink group's -1 into Count - 1 so that sorting puts it at the far right.
            // For example, groups 0, 1 and -1 become 0, 1 and 2.
            var data = PolygonHelper.FindFirst(_nodeCountInRow, i => i.Index == -1);
            if (data != null)
            {
                data.Index = _nodeCountInRow.Count - 1;
            }

        }
        /// <summary>
        /// Takes the smallest per-column scale, so the column that needs the most room fills the
        /// container height exactly. For example, a height of 300, a gap of 10 and 3 nodes with
        /// total weight 28 give (300 - 20) / 28 = 10. Zero-weight columns are skipped, and the
        /// result is 0 if none has weight.
        /// </summary>
        double ComputeCorrectLayerHeight(List<NodeGroup> _nodeCountInRow, double _containerHeight, double _nodeGap)
        {
            double? layerHeight = null;

            foreach (var layer in _nodeCountInRow)
            {
                double _value = layer.GetTotalWeight();
                if (_value == 0)
                {
                    continue;
                }

                double _height = (_containerHeight - (layer.Members.Count - 1) * _nodeGap) / _value;
                if (!layerHeight.HasValue || layerHeight > _height)
                {
                    layerHeight = _height;
                }
            }

            return layerHeight.HasValue ? layerHeight.Value : 0;
        }

        void UpdateBoundsOfNodes(IRenderSurface _renderingContext, IRenderState _plotDefinition, IRectangle _containerRectangle, List<NodeGroup> _nodeCountInRow,
            double _sizeScaleFlow, double _nodeGap, double _nodeWidth, double _gap)
        {
            var startPosX = _containerRectangle.Left;
            foreach ( var layer in _nodeCountInRow)
            {               
                // Pixel height of the whole column: the scaled weights of its nodes plus the gaps
                // between them.
                var __layerHeight = layer.GetTotalWeight() * _sizeScaleFlow + (layer.Members.Count - 1) * _nodeGap;
                // Starts at the column's top edge, which is half its height above the chosen
                // center.
                double posY = ComputeLayerCenter(layer, __layerHeight, _containerRectangle) - __layerHeight / 2;
                foreach (var _nodeView in layer.Members)
                {
                    double weightPos = 0;
                    var _bounds = new Rectangle(startPosX, posY, _nodeWidth, _nodeView._weight() * _sizeScaleFlow);
                    _nodeView._layout(_renderingContext, _bounds, _plotDefinition);
                    foreach (var _income in _nodeView._incomes)
                    {
                        // Stacks incoming flows down the node's left edge, each attached at the
                        // middle of its band. At scale 10, weights 2 and 3 attach at top + 10 and
                        // top + 35.
                        _income._setEnd(new Point2D(_bounds.Left, _bounds.Top + weightPos + _sizeScaleFlow * _income._getShowWeight() / 2));
                        weightPos +=  _sizeScaleFlow * _income._getShowWeight();
                    }

                    double preOutcomeWeightPos = 0;
                    foreach (var _out in _nodeView._outcomes)
                    {
                        _out._setStart(new Point2D(_bounds.right, _bounds.Top +  preOutcomeWeightPos + _sizeScaleFlow * _out._getShowWeight() / 2));
                        preOutcomeWeightPos += _sizeScaleFlow * _out._getShowWeight();
                    }

                    // Advances by the node's height after its own _layout, not by the requested
                    // bounds.
                    posY += _nodeView._getRectangle().height + _nodeGap;

                }

                startPosX += _nodeWidth + _gap;
            }
        }

        /// <summary>
        /// Second pass over every node that overwrites the attachment points from
        /// UpdateBoundsOfNodes. Incoming flows are restacked in the top-to-bottom order of their
        /// source nodes, and outgoing flows in the order of their target nodes.
        /// </summary>
        void UpdateDirectionOfLinks(ISankeyXyPlotView _sankeyPlot, double _sizeScaleFlow)
        {
            // The rank used by _computeIncomeOrder is a node's position in these lists, which are
            // ordered by each node's top after layout.
            var _sortedSourceNodeViews = ArrayExtensions.Sort(ArrayExtensions.slice(
                    _sankeyPlot._getSourceNodeViews()), 
                    (a, b) => a._getRectangle().Top - b._getRectangle().Top
                );
            var _sortedTargetNodeViews = ArrayExtensions.Sort(ArrayExtensions.slice(
                _sankeyPlot._getTargetNodeViews()),
                (a, b) => a._getRectangle().Top - b._getRectangle().Top
                );

            foreach (var _nodeView in _sankeyPlot._nodeViews)
            {
                var _pos = _nodeView._getRectangle();

                var _sorted_incomes = _computeIncomeOrder(
                  _nodeView._incomes, true, _sortedSourceNodeViews);
                var preInWeightPos = 0.0;
                foreach (var _in in _sorted_incomes)
                {
                    _in._setEnd(new Point2D(_pos.Left, _pos.Top +  preInWeightPos + _sizeScaleFlow * _in._getShowWeight() / 2));
                    preInWeightPos += _sizeScaleFlow * _in._getShowWeight();
                }
                
                var _sorted_outcomes = _computeIncomeOrder(
                  _nodeView._outcomes, false, _sortedTargetNodeViews);
                var preOutcomeWeightPos = 0.0;
                foreach (var _out in _sorted_outcomes)
                {
                    _out._setStart(new Point2D(_pos.right, _pos.Top + preOutcomeWeightPos + _sizeScaleFlow * _out._getShowWeight() / 2));
                    preOutcomeWeightPos += _sizeScaleFlow * _out._getShowWeight();
                }
            }
        }

        /// <summary>
        /// Centers a column on the vertical span covered by the incoming flow bands that already
        /// have start points. For example, bands 100–140 and 200–220 give a center of 160.
        /// </summary>
        double ComputeLayerCenter(NodeGroup layer, double _layerHeight, IRectangle _containerRectangle)
        {
            double? minTop = null;
            double? maxBottom = null;

            foreach (var _nodeView in layer.Members)
            {
                foreach (var _income in _nodeView._incomes)
                {
                    var _start = _income._getStart();
                    if (_start == null)
                    {
                        continue;
                    }

                    double top = _start.Y - _income._getCurveWidth() / 2;
                    double bottom = top + _income._getCurveWidth();
                    if (!minTop.HasValue || top < minTop)
                    {
                        minTop = top;
                    }
                    if (!maxBottom.HasValue || bottom > maxBottom)
                    {
                        maxBottom = bottom;
                    }
                }
            }

            // If no income has a start point, as with the first column, the column is centered in
            // the container.
            if (!minTop.HasValue || !maxBottom.HasValue)
            {
                return _containerRectangle.center.Y;
            }

            double center = (minTop.Value + maxBottom.Value) / 2;
            // Clamps the center so the whole column stays inside the container, top first and then
            // bottom.
            if (center - _layerHeight / 2 < _containerRectangle.Top)
            {
                return _containerRectangle.Top + _layerHeight / 2;
            }
            if (center + _layerHeight / 2 > _containerRectangle.bottom)
            {
                return _containerRectangle.bottom - _layerHeight / 2;
            }
            return center;
        }

        double _getNodeWidth(ISankeyXyPlotDefinition def)
        {
            return def._nodeWidth;
        }

        double _getGrapWidth(ISankeyXyPlotDefinition def)
        {
            return def._nodeGap;
        }

        /// <summary>
        /// Lists with fewer than two flows are returned as they are. Longer lists are sorted by the
        /// rank of each flow's source node (incoming) or target node (outgoing) in _nodes.
        /// </summary>
        List<ISankeyXyFlowView> _computeIncomeOrder(List<ISankeyXyFlowView> _incomes, bool _bSource, List<ISankeyXyNodeView> _nodes)
        {
            if (_incomes.Count < 2)
            {
                return _incomes;
            }

            var _sorted_incomes = ArrayExtensions.slice(_incomes);
            if (_bSource)
            {
                ArrayExtensions.Sort(_sorted_incomes, (a,b) => ArrayExtensions.indexOf(_nodes, a._source) - ArrayExtensions.indexOf(_nodes, b._source));
            } else
            {
                ArrayExtensions.Sort(_sorted_incomes, (a,b) =>
                {
                    // Outgoing flows with no target sort after all the others.
                    if (a._target == null)
                    {
                        return 1;
                    }
                    if (b._target == null)
                    {
                        return -1;
                    }

                    return ArrayExtensions.indexOf(_nodes, a._target) - ArrayExtensions.indexOf(_nodes, b._target);
                } );
            }
            return _sorted_incomes;
        }

        /// <summary>
        /// Shared instance. The class has no instance fields, so calls through it keep no state
        /// between layouts.
        /// </summary>
        public static readonly SankeyLayouter _defaultLayouter = new SankeyLayouter();
    }
}
