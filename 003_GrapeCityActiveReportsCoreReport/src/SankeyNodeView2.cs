/*
 * Draws one sankey node as a rectangle, or as a rounded rectangle when the plot's node option
 * gives a border radius. It hit-tests that rectangle and builds its tooltip from the node's
 * incoming and outgoing flow lists. The plot view owns the node and supplies its config, plugins
 * and the node list used for its index. _layout only stores the rectangle, so it must run before
 * render, hit test or shape, since each of them reads that rectangle. The node's weight is the
 * larger of its summed incoming and outgoing flow weights.
 */
using System;
using System.Collections.Generic;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A rectangle to draw the node.
    /// </summary>
    internal class SankeyNodeView2: SankeyNodeView, ISankeyXyNodeView, ISankeyNodeView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IConditionalFormattingHost, IRectangleView
    {
        /// <summary>
        /// Stays null until _layout or _setRectangle runs; render skips drawing and adorner
        /// locations stay empty while it is null.
        /// </summary>
        private IRectangle _rectangle;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plotView">The plot view of the sankey chart.</param>
        /// <param name="node">The value of the node.</param>
        /// <param name="nodeStyleBuilder">The style builder of the node.</param>
        public SankeyNodeView2(ISankeyXyPlotView plotView, AggregateValue node, INodeStyleBuilder nodeStyleBuilder = null) :base(plotView, node, nodeStyleBuilder)
        {
            // Both lists start empty and are filled by other code, which links flows to this node;
            // the weight and the default tooltip read them.
            this._incomes = new List<ISankeyXyFlowView>();
            this._outcomes = new List<ISankeyXyFlowView>();
        }

        /// <summary>
        /// Draw the node.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="state"></param>
        protected override void RenderContent(IRenderSurface g, IRenderState state)
        {
            // A node with no rectangle yet draws nothing.
            if(this._rectangle != null)
            {
               g.beginTransform();

                var __nodeStyleBuilder = this._nodeStyleBuilder;
                // The style merges the node style builder with this view and the current render
                // state, and it is applied to the surface before the shape is drawn.
                var style = BuildCombinedStyle(__nodeStyleBuilder, this, state);

                StyleBuilder._applyStyle(g, style);

                var _rectangle = this._rectangle;
                var __sankeyXyPlotDefinition = this._sankeyPlotView()._getSankeyXyPlotDefinition();

                var nodeOption = __sankeyXyPlotDefinition._getSankeyPlotConfigOption().node;
                ICornerRadius borderRadius;
                // A missing node option gives no border radius, and the shape builder then gets
                // null.
                if (nodeOption != null)
                    borderRadius = nodeOption.borderRadius;
                else
                    borderRadius = null;

                var path = ChartShapeBuilder._buildRectangleWithBorderRadius(_rectangle.Left, _rectangle.Top, _rectangle.width, _rectangle.height, borderRadius);
                // When the shape builder returns no path, the node falls back to a plain rectangle
                // with the same bounds.
                if (path != null)
                {
                    g.drawPath(path, PathFillType.Winding, LineCap.Butt, LineJoin.Miter, null, null);
                }
                else
                    g.drawRect(_rectangle.Left, _rectangle.Top, _rectangle.width, _rectangle.height, null, null);
                
                g.restoreTransform();
            }
        }

        /// <summary>
        /// Bound for the node.
        /// </summary>
        /// <returns>Shape of the node.</returns>
        protected override IShape _shape()
        {
            var rect = this._rectangle;
            return new RotatedShape(rect.center.X, rect.center.Y, rect.width, rect.height, 0);
        }

        /// <summary>
        /// Hit test the node for highlighting.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="zLevel"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public override PlotElementInfo _hitTest(IPoint p, int zLevel, IPredicate<PlotElementInfo> content)
        {
            // A call for another z level returns null at once and does not reach the base hit
            // test.
            if (this._zLevel != zLevel)
            {
                return null;
            }
            //容器内矩形，确认hit
            var _rectangle = this._rectangle;
            if (_rectangle != null)
            {
                if (_rectangle.contains(p))
                {
                    var result = new PlotElementInfo(p, this, this, ElementType.DataPoint, null);

                    // A predicate that rejects the hit makes the result null and skips the base
                    // logic; a null predicate accepts every point inside the rectangle.
                    if (content != null)
                    {
                        if(content.predicate(result) == false)
                            return null;
                    }
                    return result;

                }
            }
            //否则走一般逻辑
            return base._hitTest(p, zLevel, content);
        }

        /// <summary>
        /// Sum of all income weight.
        /// </summary>
        /// <returns>Sum of all income weight. Return 0 if there is no income.</returns>
        private double _getIncomesWeight()
        {
            var income = 0.0;
            using (var __it = this._incomes.GetEnumerator())
            {
                while (__it.MoveNext())
                {
                    var it = __it.Current;
                    var weight = it._weight;
                    // Null and NaN weights are skipped, so one unset flow does not make the whole
                    // sum NaN.
                    if (weight != null && !DoubleHelper.isNaN(weight))
                    {
                        income += (double)weight;
                    }
                }
            }
            return income;
        }

        /// <summary>
        /// Sum of all outcome weight.
        /// </summary>
        /// <returns>Sum of all outcome weight. Return 0 if there is no outcome.</returns>
        private double _getOutcomesWeight()
        {
            var outcome = 0.0;
            using (var __it = this._outcomes.GetEnumerator())
            {
                while (__it.MoveNext())
                {
                    var it = __it.Current;
                    var weight = it._weight;
                    // Uses the same skip rule as the income sum, which keeps both sums comparable
                    // in _weight.
                    if (weight != null && !DoubleHelper.isNaN(weight))
                    {
                        outcome += (double)weight;
                    }
                }
            }
            return outcome;
        }

        /// <summary>
        /// Get the corner points of the node.
        /// </summary>
        /// <returns>The corner points, empty if the node has no rectangle.</returns>
        protected override List<IPoint> BuildAdornerLocations()
        {
            // Corners are added in the order top-left, top-right, bottom-left, bottom-right.
            var points = new List<IPoint>();
            var rectangle = this._rectangle;
            if (rectangle != null)
            {
                points.Add(new Point2D(rectangle.Left, rectangle.Top));
                points.Add(new Point2D(rectangle.right, rectangle.Top));
                points.Add(new Point2D(rectangle.Left, rectangle.bottom));
                points.Add(new Point2D(rectangle.right, rectangle.bottom));
            }
            return points;
        }

        /// <inheritdoc/>
        protected override string _createTooltipHtmlContent(TooltipOption tooltipOption)
        {
            // A null template means no tooltip, and null is returned before the parser runs.
            var template = GetTooltipTemplate(tooltipOption);
            if (template == null)
            {
                return null;
            }
            TemplateParser engine = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = engine.parse(template);
            // The template is parsed and then evaluated with this node's tokens and the plot
            // definition's plugin configs and collection, and the result is wrapped as tooltip
            // HTML.
            var tokenProvider = new LinkTokenProvider(this, null);
            var plotView = this._sankeyPlotView();
            List<IPluginConfig> plugins = plotView._getDefinition()._plotConfigOption.plugins;
            PluginCollection pluginCollection = plotView._getDefinition()._pluginCollection;
            var content = engine.evaluate(expression, tokenProvider, plugins, pluginCollection);
            return BuildTooltipHtml(content);
        }

        /// <summary>
        /// The tooltip template of the node.
        /// </summary>
        /// <param name="tooltipOption">The tooltip option.</param>
        /// <returns>The user template, or a default one listing the flows of the node.</returns>
        private string GetTooltipTemplate(TooltipOption tooltipOption)
        {
            // With no tooltip option there is no tooltip at all, while an option without its own
            // template falls back to the default one.
            if (tooltipOption != null)
            {
                if (tooltipOption.template != null)
                {
                    return tooltipOption.template;
                }
                return BuildDefaultTooltipTemplate(this._incomes, this._outcomes);
            }
            return null;
        }

        /// <summary>
        /// Build the default tooltip template from the incoming and outgoing flows.
        /// </summary>
        private string BuildDefaultTooltipTemplate(List<ISankeyXyFlowView> incomes, List<ISankeyXyFlowView> outcomes)
        {
            // The template holds two header lines, then one line per incoming flow, then a
            // separator line, then one line per outgoing flow, and these lines are joined with a
            // fixed separator.
            var lines = new List<string>();
            lines.Add(TextResources.DecodeText("", 61342));
            lines.Add(TextResources.DecodeText("", 60468));
            for (var index = 0; index < incomes.Count; index++)
            {
                // Name and value tokens share a list prefix and the flow's index but end in
                // different suffixes. Incoming and outgoing flows use different prefixes, so index
                // 0 appears once for each list.
                var nameToken = TextResources.DecodeText("", 63700) + ObjectExtensions.toString(index) + TextResources.DecodeText("", 60504);
                var valueToken = TextResources.DecodeText("", 63700) + ObjectExtensions.toString(index) + TextResources.DecodeText("", 63676);
                lines.Add(TextResources.DecodeText("", 62685) + nameToken + TextResources.DecodeText("", 61373) + valueToken);
            }
            lines.Add(TextResources.DecodeText("", 59966));
            for (var index = 0; index < outcomes.Count; index++)
            {
                var nameToken = TextResources.DecodeText("", 61038) + ObjectExtensions.toString(index) + TextResources.DecodeText("", 60504);
                var valueToken = TextResources.DecodeText("", 61038) + ObjectExtensions.toString(index) + TextResources.DecodeText("", 63676);
                lines.Add(TextResources.DecodeText("", 62685) + nameToken + TextResources.DecodeText("", 61373) + valueToken);
            }
            return ArrayExtensions.Join(lines, TextResources.DecodeText("", 58000));
        }

        /// <summary>
        /// Layout the node in the given rectangle.
        /// </summary>
        public void _layout(IRenderSurface context, IRectangle rectangle, IRenderState state)
        {
            // The context and state are not used; layout here only stores the rectangle and resets
            // the adorner locations.
            this._setRectangle(rectangle);
        }

        #region getters, setters

        /// <summary>
        /// Incoming flows.
        /// </summary>
        public List<ISankeyXyFlowView> _incomes { get; private set; }

        /// <summary>
        /// Outgoing flows.
        /// </summary>
        public List<ISankeyXyFlowView> _outcomes { get; private set; }

        public ISankeyXyPlotView _sankeyPlotView()
        {
            return (object)this.Owner as ISankeyXyPlotView;
        }

        public IRectangle _getRectangle()
        {
            return this._rectangle;
        }

        public void _setRectangle(IRectangle value)
        {
            // Resetting adorner locations makes the corner points be rebuilt from the new
            // rectangle.
            this._rectangle = value;
            this.ResetAdornerLocations();
        }

        /// <summary>
        /// Weight value.
        /// </summary>
        /// <returns>Return the max value between income and outcome.</returns>
        public override double _weight()
        {
            // Incoming weights of 3 and 4 sum to 7 and one outgoing weight of 5 sums to 5, so the
            // weight is 7; a node with no flows weighs 0.
            return Math.Max(this._getIncomesWeight(), this._getOutcomesWeight());
        }

        #endregion

        /// <inheritdoc/>
        public override int _getIndex()
        {
            // This is the position of the node in the plot's node list, and List.IndexOf gives -1
            // when the node is not in that list.
            var children = this._sankeyPlotView()._nodeViews;
            return children.IndexOf(this);
        }

        /// <inheritdoc/>
        public override IInterfaceQuery queryInterface(string type)
        {
            // Only this exact type name returns the node itself; any other name goes to the base
            // lookup.
            if (type == "ISankeyNodeView")
            {
                return this;
            }
            return base.queryInterface(type);
        }
    }
}
