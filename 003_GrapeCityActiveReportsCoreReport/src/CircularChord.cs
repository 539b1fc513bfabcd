/*
 * Computes where the flows of a radial Sankey chart attach to their nodes, and lays out the node
 * labels. SankeyLinkCoordinates serves one source/target node pair. Its start and end methods find
 * a flow in an ordered list of the links that touch a node, then place the flow along that node's
 * arc, with each link given an angular width in proportion to its shown weight. The link lists and
 * the radians-per-weight factor are computed on first use and then kept, so they reflect the plot
 * as it was at that moment. SankeyNodeLabelLayout measures a node's label, picks a polar anchor
 * from the text position, converts it to a screen point and passes the rectangle and rotation to
 * the text block.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyLinkCoordinates : ISankeyRadialCurveCalculator
    {
        private ISankeyRadialNodeView sourceNode;

        private ISankeyRadialNodeView targetNode;

        /// <summary>
        /// Radians of arc per unit of weight. It stays null until GetRadianPerWeight computes it
        /// from the source node's plot, and it is never recomputed after that.
        /// </summary>
        private double? radianPerWeight;

        /// <summary>
        /// Ordered flows that touch the source node (and, below, the target node), built lazily by
        /// CollectLinks.
        /// </summary>
        private List<ISankeyRadialFlowView> sourceLinks;

        private List<ISankeyRadialFlowView> targetLinks;

        public SankeyLinkCoordinates(ISankeyRadialNodeView sourceNode, ISankeyRadialNodeView targetNode)
        {
            this.sourceNode = sourceNode;
            this.targetNode = targetNode;
            sourceLinks = null;
            targetLinks = null;
            radianPerWeight = null;
        }

        /// <summary>
        /// Returns null when the flow is not among the links collected for its source node.
        /// </summary>
        public IPolarCoordinate _getStartCoordinateValue(ISankeyRadialFlowView flow)
        {
            return GetCoordinate(flow, flow._source, GetSourceLinks());
        }

        public IPolarCoordinate _getEndCoordinateValue(ISankeyRadialFlowView flow)
        {
            return GetCoordinate(flow, flow._target, GetTargetLinks());
        }

        /// <summary>
        /// Weight times radians-per-weight; for example, weight 5 at 0.02 gives 0.1 rad. A flow
        /// from a node to itself is counted twice as wide, because CollectLinks lists it only once,
        /// so its single band must cover both of its ends.
        /// </summary>
        public double _getCurveWidthInRadian(ISankeyRadialFlowView flow)
        {
            double radian = GetRadianPerWeight();
            if (flow._source == flow._target)
            {
                return flow._getShowWeight() * 2.000 * radian;
            }

            return flow._getShowWeight() * radian;
        }

        /// <summary>
        /// Result is the midpoint of the flow's band on the node's arc. For example, a node centred
        /// at 1.0 rad and 0.3 rad wide starts at 0.85. With earlier links 0.1 wide and this flow
        /// 0.05 wide, the result is 0.85 + 0.1 + 0.025 = 0.975.
        /// </summary>
        private IPolarCoordinate GetCoordinate(ISankeyRadialFlowView flow, ISankeyRadialNodeView node, List<ISankeyRadialFlowView> links)
        {
            // Cloned so that moving the radian below leaves the node's own location unchanged.
            IPolarCoordinate coordinate = node._getLocation().clone();
            // Flows attach at the inner edge of the node band: the plot radius minus the node's
            // thickness.
            coordinate._radius = node._sankeyPlotView()._getSankeyRadialCoordinateSystemView()._getRadius() -
                                 node._getHeightInRadius();

            coordinate._radian -= node._getWidthInRadian() / 2;
            int index = ArrayExtensions.indexOf(links, flow);
            if (index < 0)
            {
                return null;
            }

            // Every link before the flow adds its full width, and the flow itself adds half of its
            // width.
            for (int i = 0; i <= index; i++)
            {
                if (i == index)
                {
                    coordinate._radian += _getCurveWidthInRadian(ArrayExtensions.Get(links, i)) / 2;
                }
                else
                {
                    coordinate._radian += _getCurveWidthInRadian(ArrayExtensions.Get(links, i));
                }
            }

            return coordinate;
        }

        private List<ISankeyRadialFlowView> GetSourceLinks()
        {
            if (sourceLinks == null)
            {
                sourceLinks = CollectLinks(sourceNode);
            }

            return sourceLinks;
        }

        private List<ISankeyRadialFlowView> GetTargetLinks()
        {
            if (targetLinks == null)
            {
                targetLinks = CollectLinks(targetNode);
            }

            return targetLinks;
        }

        /// <summary>
        /// Collects every flow that runs into or out of a node with this node's value. Nodes are
        /// visited from this node backwards to the first node, then from the last node backwards to
        /// the one after it; for [A,B,C,D] and node C the order is C,B,A,D. For each visited node,
        /// its outgoing flows are added before its incoming ones, which fixes the band order used
        /// by GetCoordinate.
        /// </summary>
        private List<ISankeyRadialFlowView> CollectLinks(ISankeyRadialNodeView node)
        {
            AggregateValue value = node._value;
            List<ISankeyRadialNodeView> nodeViews = node._sankeyPlotView()._nodeViews;
            int index = ArrayExtensions.indexOf(nodeViews, node);
            List<ISankeyRadialFlowView> links = new List<ISankeyRadialFlowView>();
            var leadingNodes =
                ArrayExtensions.slice(nodeViews, 0, index + 1);
            foreach (ISankeyRadialNodeView nodeView in ArrayExtensions.concat(ArrayExtensions.reverse(leadingNodes), ArrayExtensions.reverse(ArrayExtensions.slice(nodeViews, index + 1))))
            {
                ArrayExtensions.forEach(nodeView._outcomes, flow =>
                {
                    // The duplicate check stops a flow from being added twice when it is seen from
                    // both of its end nodes.
                    if (flow._target._value == value && ArrayExtensions.indexOf(links, flow) < 0)
                    {
                        ArrayExtensions.Push(links, new[] { flow });
                    }
                });
                ArrayExtensions.forEach(nodeView._incomes, flow =>
                {
                    if (flow._source._value == value && ArrayExtensions.indexOf(links, flow) < 0)
                    {
                        ArrayExtensions.Push(links, new[] { flow });
                    }
                });
            }

            return links;
        }

        private double GetRadianPerWeight()
        {
            if (!radianPerWeight.HasValue)
            {
                // Every flow's width in this instance is based on the source node's plot.
                ISankeyRadialPlotView plotView = sourceNode._sankeyPlotView();
                double sweep = plotView._getSankeyRadialPlotDefinition()._plotOption.config.sweep;
                double sweepRadian = ToRadian(sweep);
                radianPerWeight = ComputeRadianPerWeight(plotView, sweepRadian);
            }

            return radianPerWeight.Value;
        }

        /// <summary>
        /// With n nodes, a full circle leaves n gaps, and a partial sweep leaves n-1 gaps. For
        /// example, 4 nodes, a gap of 0.1 and a total weight of 100 give (2π-0.4)/100 ≈ 0.0588 on a
        /// full circle, and (π-0.3)/100 ≈ 0.0284 for a 180° sweep.
        /// </summary>
        private double ComputeRadianPerWeight(ISankeyRadialPlotView plotView, double? sweepRadian)
        {
            List<ISankeyRadialNodeView> nodeViews = plotView._nodeViews;
            double gap = GetNodeGap(plotView);
            double totalWeight = ArrayExtensions.reduce(nodeViews, (double sum, ISankeyRadialNodeView nodeView) => sum + nodeView._weight(), 0.000);
            // A total weight of zero yields zero widths and avoids dividing by zero.
            if (totalWeight == 0.000)
            {
                return 0.000;
            }

            double result;
            if (!sweepRadian.HasValue || sweepRadian.Value >= MathHelpers.TwoPi)
            {
                result = (MathHelpers.TwoPi - nodeViews.Count * gap) / totalWeight;
            }
            else
            {
                result = (sweepRadian.Value - (nodeViews.Count - 1) * gap) / totalWeight;
            }

            // If the gaps use up the whole sweep, flows get zero width rather than a negative one.
            if (result <= 0.000)
            {
                return 0.000;
            }

            return result;
        }

        private double GetNodeGap(ISankeyRadialPlotView plotView)
        {
            return plotView._getSankeyRadialPlotDefinition()._nodeGapInRadian;
        }

        private double ToRadian(double degrees)
        {
            // Sweeps of 360° or more are capped at a full circle.
            if (degrees >= 360.000)
            {
                return MathHelpers.TwoPi;
            }

            return MathHelpers._degreeToRadian(degrees);
        }
    }

    /// <summary>
    /// Places and rotates the data label of a single radial Sankey node.
    /// </summary>
    internal class SankeyNodeLabelLayout : LabelElementBase<ISankeyRadialNodeView>
    {
        public SankeyNodeLabelLayout(ISankeyRadialNodeView node, string name, DataLabelOptions2 option) : base(node, name, option)
        {
        }

        protected override ISankeyRadialNodeView GetSankeyItem()
        {
            return Owner;
        }

        /// <summary>
        /// Each position anchors the measured rectangle at a polar point derived from the node's
        /// location. If the text position is not Center, Outside or Inside, or the normalized
        /// radian falls outside [0, 2π), x and y stay null and the label is not laid out.
        /// </summary>
        public override void _layout(IRenderSurface model, IRenderState rect)
        {
            GrapeCity.DataVisualization.Options.TextPosition textPosition = GetTextPosition(labelOption);
            double maxWidth = GetMaxWidth(labelOption);
            double offset = labelOption.offset;
            ISize rectangle = Measure(model, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            ISankeyRadialNodeView nodeView = GetSankeyItem();
            ISankeyRadialCoordinateView sankeyRadialCoordinateSystemView = nodeView._sankeyPlotView()._getSankeyRadialCoordinateSystemView();
            double radian = sankeyRadialCoordinateSystemView._normalizeRadian(nodeView._getLocation()._radian);
            double? x = null;
            double? y = null;
            double? angle = GetRadianAngle(labelOption);
            if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.Center)
            {
                // Center places the label midway through the node's thickness, centred on the
                // point, and ignores the offset.
                IPolarCoordinate polarCoordinateValue = new PolarCoordinate(nodeView._getLocation()._radius - (nodeView._getHeightInRadius() / 2),
                    radian);
                IPoint point = sankeyRadialCoordinateSystemView._toPoint(polarCoordinateValue);
                x = new double?(point.X - rectangle.width / 2);
                y = new double?(point.Y - rectangle.height / 2);
                // Only centred labels get an automatic rotation when the option gives no angle.
                if (!angle.HasValue)
                {
                    angle = new double?(GetRotationRadian(polarCoordinateValue, sankeyRadialCoordinateSystemView));
                }
            }
            else if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.Outside)
            {
                IPolarCoordinate polarCoordinateValue =
                    new PolarCoordinate(nodeView._getLocation()._radius + offset, radian);
                IPoint point = sankeyRadialCoordinateSystemView._toPoint(polarCoordinateValue);
                double labelRadian = GetNormalizedRadian(polarCoordinateValue, sankeyRadialCoordinateSystemView);
                // Outside labels lie beyond the node's radius by the offset. The corner pinned to
                // the point depends on the quarter that the normalized radian falls in. The bands
                // split at π/2, π and 1.75π.
                if (labelRadian >= 0.000 && labelRadian < MathHelper.PI / 2.000)
                {
                    x = new double?(point.X);
                    y = new double?(point.Y);
                }
                else if (labelRadian >= MathHelper.PI / 2.000 && labelRadian < MathHelper.PI)
                {
                    x = new double?(point.X - rectangle.width);
                    y = new double?(point.Y);
                }
                else if (labelRadian >= MathHelper.PI && labelRadian < 3.5 * MathHelper.PI / 2.000)
                {
                    x = new double?(point.X - rectangle.width);
                    y = new double?(point.Y - rectangle.height);
                }
                else if (labelRadian >= 3.5 * MathHelper.PI / 2.000 && labelRadian < 2.000 * MathHelper.PI)
                {
                    x = new double?(point.X);
                    y = new double?(point.Y - rectangle.height);
                }
            }
            else if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.Inside)
            {
                IPolarCoordinate polarCoordinateValue =
                    new PolarCoordinate(nodeView._getLocation()._radius - offset, radian);
                IPoint point = sankeyRadialCoordinateSystemView._toPoint(polarCoordinateValue);
                double labelRadian = GetNormalizedRadian(polarCoordinateValue, sankeyRadialCoordinateSystemView);
                // Inside labels use the mirrored corners, so the rectangle grows back towards the
                // centre from a point one offset inside the node's radius.
                if (labelRadian >= 0.000 && labelRadian < MathHelper.PI / 2.000)
                {
                    x = new double?(point.X - rectangle.width);
                    y = new double?(point.Y - rectangle.height);
                }
                else if (labelRadian >= MathHelper.PI / 2.000 && labelRadian < MathHelper.PI)
                {
                    x = new double?(point.X);
                    y = new double?(point.Y - rectangle.height);
                }
                else if (labelRadian >= MathHelper.PI && labelRadian < 3.5 * MathHelper.PI / 2.000)
                {
                    x = new double?(point.X);
                    y = new double?(point.Y);
                }
                else if (labelRadian >= 3.5 * MathHelper.PI / 2.000 && labelRadian < 2.000 * MathHelper.PI)
                {
                    x = new double?(point.X - rectangle.width);
                    y = new double?(point.Y);
                }
            }

            if (x.HasValue && y.HasValue)
            {
                GetTextBlock()._layout(model, new Rectangle(x.Value, y.Value, rectangle.width, rectangle.height), rect);
                // The rotation pivots around the centre of the laid-out text block.
                SetRotationPivot(GetTextBlock()._getRectangle().center);
                SetRotationAngle(angle);
            }
        }

        /// <summary>
        /// Radians in (π/2, 1.75π] are turned half a circle. For example, 3 rad becomes about 6.14
        /// rad, while 1 rad stays unchanged.
        /// </summary>
        private double GetRotationRadian(IPolarCoordinate coordinate, ISankeyRadialCoordinateView coordinateView)
        {
            double radian = GetNormalizedRadian(coordinate, coordinateView);
            if (radian > MathHelper.PI / 2.000 && radian <= 3.5 * MathHelper.PI / 2.000)
            {
                radian += MathHelper.PI;
            }

            return radian;
        }

        /// <summary>
        /// Adjusts the coordinate through the coordinate view, then normalizes its radian with that
        /// same view.
        /// </summary>
        private double GetNormalizedRadian(IPolarCoordinate coordinate, ISankeyRadialCoordinateView coordinateView)
        {
            IPolarCoordinate polarCoordinateValue = coordinateView._adjustPolarCoordinateRadian(coordinate);
            return coordinateView._normalizeRadian(polarCoordinateValue._radian);
        }
    }
}
