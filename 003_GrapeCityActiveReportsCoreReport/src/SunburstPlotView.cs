/*
 * Draws a sunburst plot as a hierarchical plot of point views. BuildVisualViews applies the text
 * and data-point styles inside a transform. It then asks the registered layout builders for a
 * layout and gives it the root point view, the start and sweep angles, the inner radius and the
 * clamped offset fraction. Drawing, hit testing and querying all walk the point tree through
 * _traverseVisualPointView, which never visits the root point view itself. Draw holds back
 * selected, floated and hovered views so they are painted last and end up on top.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Rdl.ReportDom;
using GrapeCity.ActiveReports.Core.Rdl.ReportDom.Json;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Rendering.SpecialProperty;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SunburstPlotView<T0> : HierarchicalPlot<T0, IPointView>, ISunburstPlotView where T0 : IPlotAreaView
    {
        private readonly IPointVisibilityPolicy pointVisibilityPolicy;
        private double? _maxArcPercentOfWholeRange = null;
        public SunburstPlotView(T0 plotArea, IHierarchicalPlotDefinition seriess, IHierarchicalPlot id) : base(plotArea, seriess, id)
        {
            pointViews.reverse();
            pointVisibilityPolicy = PointVisibilityPolicyRegistry._buildInPointVisibilityPolicyBuilders().pointVisibilityPolicy(this, seriess._plotConfigOption.plugins, seriess._pluginCollection);

        }

        protected override string DecorateName()
        {
            var s = base.DecorateName();
            // The base name gets the "Sunburst\r" prefix before it is serialized through
            // PolygonHelper.
            return PolygonHelper.SerializeValue("Sunburst\r" + s);
        }

        protected override IPointView BuildRootPointView(IHierarchyValueNode _dataPointValue)
        {
            return new DonutPointView(this, null, _dataPointValue, null);
        }
        public override ILabelRenderer _getDataLabelsRender()
        {
            return new OverlappingLabelRenderer2(this);
        }


        /// <summary>
        /// The first offset is clamped to at most 1 and at least a lower bound taken from
        /// ChartDataLoader, so 1.5 becomes 1. The result is cached once found. When there is no
        /// offset entry, or the first one is null, the field stays null and the method looks again
        /// on the next call.
        /// </summary>
        private double? _computeMaxArcPercentOfWholeRange()
        {
            if (_maxArcPercentOfWholeRange is null)
            {
                var offsets = this._plotDefinition_._plotConfigOption.offset;
                if (offsets.Count > 0)
                {
                    var offset = offsets.Get(0);
                    if (offset != null)
                    {
                        var offsetValue = offset.value;
                        if (offsetValue > 1)
                        {
                            offsetValue = 1;
                        }
                        else if (offsetValue < ChartDataLoader.GetDoubleValue(26))
                        {
                            offsetValue = ChartDataLoader.GetDoubleValue(26);
                        }

                        _maxArcPercentOfWholeRange = offsetValue;
                    }
                }
            }


            return _maxArcPercentOfWholeRange;
        }
        /// <summary>
        /// Returns 0 when no inner radius is configured.
        /// </summary>
        protected double GetInnerRadius()
        {
            var innerRadius = this._plotDefinition_._plotConfigOption.innerRadius;
            if (innerRadius != null)
            {
                return innerRadius.Value;
            }

            return 0;
        }

        /// <summary>
        /// Collects every non-root point view that the expression filter accepts, using the plot's
        /// plugin collection. Results come in the order that _deepLastTraversePointView visits
        /// them.
        /// </summary>
        public override List<IChartPointView> _query(string expression)
        {
            PluginCollection collection = this._plotDefinition_._pluginCollection;
            var visualStore = new ExpressionFilter(expression, collection);
            var matches = new List<IChartPointView>();

            this._traverseVisualPointView<IEventState>((pointView, ctx) =>
            {
                if (visualStore.evaluate(pointView))
                {
                    matches.Push(pointView);
                }
            }, false, null);

            return matches;
        }

        /// <summary>
        /// The configured startAngle is scaled by PI over a loader constant. A fixed term of PI
        /// times a ratio of two other loader constants is then added, so a configured 0 still
        /// yields that offset.
        /// </summary>
        protected double GetStartAngle()
        {
            return (this._plotDefinition_._plotConfigOption.startAngle * MathHelper.PI / ChartDataLoader.GetDoubleValue(20))
                + (MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16));

        }

        /// <summary>
        /// Uses the same scaling as GetStartAngle but adds no fixed offset, so sweep and start stay
        /// in the same unit.
        /// </summary>
        protected double GetSweepAngle()
        {
            return (this._plotDefinition_._plotConfigOption.sweep) * MathHelper.PI / ChartDataLoader.GetDoubleValue(20);

        }

        /// <summary>
        /// A different z-level returns null at once without trying the base class. Inside the plot
        /// rectangle, each non-root point view is tested. The first hit sets _cancel on the shared
        /// HitTestArgs to stop the walk, and that result is returned. Otherwise the base hit test
        /// decides.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int zIndex, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zIndex)
            {
                return null;
            }

            var rectangle = _rectangle();
            if (rectangle != null && rectangle.contains(point))
            {
                var hitTestArgs = new HitTestArgs();
                this._traverseVisualPointView<IHitTestState>((testingPointView, ctx) =>
                {
                    ctx._hitTestResult = testingPointView._hitTest(point, zIndex, filter);
                    if (ctx._hitTestResult != null)
                    {
                        ctx._cancel = true;
                    }
                }, true, hitTestArgs);

                if (hitTestArgs._hitTestResult != null)
                {
                    return hitTestArgs._hitTestResult;
                }
            }

            return base._hitTest(point, zIndex, filter);
        }

        /// <summary>
        /// With no root point view nothing is laid out and the base call is skipped too. The
        /// transform is restored before the base builds its views, so the sunburst styles do not
        /// carry over into them.
        /// </summary>
        protected override void BuildVisualViews(IRenderSurface surface, IRectangle rectangle, IRenderState renderState)
        {
            if (this.rootPointView != null)
            {
                surface.beginTransform();
                ChartOptionConverter._applyTextStyleOption(surface,
                    this._plotDefinition_._plotConfigOption.textStyle);
                ChartOptionConverter._applyDataPointStyleOption(surface,
                    this._plotDefinition_._plotConfigOption.style);


                var layout = SunburstPlotViewLayoutBuilders._defaultBuildInSunburstPlotViewLayoutBuilderCollection()
                    ._sunburstPlotViewLayout(this, _plotDefinition_._plotConfigOption.plugins,
                        _plotDefinition_._pluginCollection);

                if (layout != null)
                {
                    layout._layout(surface, rectangle, renderState,
                        this.rootPointView, this.GetStartAngle(), this.GetSweepAngle(),
                        this.GetInnerRadius(), this._computeMaxArcPercentOfWholeRange()
                    );
                }

                surface.restoreTransform();
                base.BuildVisualViews(surface, rectangle, renderState);
            }
        }



        public IPointView _getRootSunburstPointView()
        {
            return this.rootPointView;
        }

        public IPointVisibilityPolicy _getPointVisibilityPolicy()
        {
            return pointVisibilityPolicy;
        }

        /// <summary>
        /// The root is skipped in both branches. The flag only chooses between _traversePointView
        /// (hit testing passes true) and _deepLastTraversePointView (Draw and _query pass false).
        /// </summary>
        public void _traverseVisualPointView<TContext>(IViewVisitor<IPointView, TContext> func,
            bool bExcludedRootPointView, TContext ctx) where TContext : IEventState
        {
            if (this.rootPointView != null)
            {
                if (bExcludedRootPointView)
                {
                    rootPointView._traversePointView((testedPointView, context) =>
                    {
                        if (testedPointView != this.rootPointView)
                        {
                            func(testedPointView, context);
                        }
                    }, ctx);
                }
                else
                {
                    rootPointView._deepLastTraversePointView((testedPointView, context) =>
                    {
                        if (testedPointView != this.rootPointView)
                        {
                            func(testedPointView, context);
                        }
                    }, ctx);
                }
            }
        }

        /// <summary>
        /// Normal views are rendered during the walk. Hovered and floated views are held back only
        /// when the hover policy's _changeVisualViewOrder is set. Otherwise a hovered view renders
        /// in place, or joins the selection list if it is selected.
        /// </summary>
        public override void Draw(IRenderSurface surface, IRenderState renderState)
        {
            var _hoverPointViews = new List<IPointView>();
            var _floatedPointViews = new List<IPointView>();
            var _selectionPointViews = new List<IPointView>();
            surface.beginTransform();
            ChartOptionConverter._applyTextStyleOption(surface, this._plotDefinition_._plotConfigOption.textStyle);
            ChartOptionConverter._applyDataPointStyleOption(surface,
                this._plotDefinition_._plotConfigOption.style);


            this._traverseVisualPointView<IEventState>(
                (pointView, context) =>
                {
                    if (pointView._isHover() && this._plotDefinition_._hoverBehaviorPolicy._changeVisualViewOrder)
                    {
                        _hoverPointViews.Push(pointView);
                    }
                    else if (pointView._floated && this._plotDefinition_._hoverBehaviorPolicy._changeVisualViewOrder)
                    {
                        _floatedPointViews.Push(pointView);
                    }
                    else if (pointView._isSelected())
                    {
                        _selectionPointViews.Push(pointView);
                    }
                    else
                    {
                        pointView._render(surface, renderState);
                    }
                }, false, null);

            // Deferred views are drawn in this order so hovered ones are painted last and appear
            // above floated and selected ones.
            _selectionPointViews.forEach(x => x._render(surface, renderState));
            _floatedPointViews.forEach(x => x._render(surface, renderState));
            _hoverPointViews.forEach(x => x._render(surface, renderState));
            surface.restoreTransform();
        }

    }
}
