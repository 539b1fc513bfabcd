/*
 * Implements a Cartesian coordinate system view. It keeps one list of horizontal and one list of
 * vertical axis views, and lazily builds a single axis layout per orientation that rendering, hit
 * testing and scrolling all share. `_resetData` clears cluster groups and axis data models.
 * `_layoutData` then applies axis additionals, creates axis scales, initializes each plot's axes
 * and finally aligns the origins of scale-less axes against the first axis of the other
 * orientation. After layout, `LayoutCore` replaces the scrollbar manager when scrolling is
 * possible, and `_createScrollbar` sizes each scrollbar from the plot rectangle. Plot content is
 * drawn through `CartesianSystemRenderer`, which calls back into the owner's
 * `_renderCartesianSystem`.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class CartesianSystemBase : PolarViewBase<IPlotView, ICoordinateSystemDefinition, ICartesianScrollable>, ICartesianCoordinateSystem, IScrollHost
    {
        /// <summary>
        /// Recreated on every `LayoutCore`. It exists only while `_canScroll` returned true at the
        /// last layout, and it is disposed before being replaced or when the view is disposed.
        /// </summary>
        private IScrollable scrollbarManager;
        /// <summary>
        /// Returned by reference from `_getHorizontalAxisViews`, so callers can fill it. Its first
        /// entry is the reference axis used by `AdjustAxisOrigins`.
        /// </summary>
        private readonly System.Collections.Generic.List<IAxisView> horizontalAxisViews = new System.Collections.Generic.List<IAxisView>();
        private readonly System.Collections.Generic.List<IAxisView> verticalAxisViews = new System.Collections.Generic.List<IAxisView>();

        /// <summary>
        /// Cached layouts, created on first request by `GetHorizontalAxisLayout` and
        /// `GetVerticalAxisLayout` and reused afterwards.
        /// </summary>
        private CoordinateAxisView horizontalAxisLayout;
        private CoordinateAxisView verticalAxisLayout;

        private ClusterGroupTracker barExtension;
        /// <summary>
        /// Both flags start false. While a flag is false, `_createScrollbar` returns null for that
        /// orientation.
        /// </summary>
        protected bool horizontalScrollable = default;
        protected bool verticalScrollable = default;

        public CartesianSystemBase(IPlotView plotView, ICoordinateSystemDefinition systemDefinition) : base(plotView, systemDefinition)
        {
            // The bar extension always starts empty for a new instance.
            _barExtension = null;
        }

        /// <summary>
        /// Bar扩张
        /// </summary>
        public ClusterGroupTracker _barExtension
        {
            get
            {
                return barExtension;
            }

            set
            {
                barExtension = value;
            }
        }

        /// <summary>
        /// 获取第一个水平坐标轴视图
        /// </summary>
        protected IAxisView GetFirstHorizontalAxisView()
        {
            var views = _getHorizontalAxisViews();
            // Returns null for an empty list, so callers must check for null, as
            // `AdjustAxisOrigins` does.
            return views.Count > 0 ? views[0] : null;
        }

        /// <summary>
        /// 获取第一个垂直坐标轴视图
        /// </summary>
        protected IAxisView GetFirstVerticalAxisView()
        {
            var views = _getVerticalAxisViews();
            return views.Count > 0 ? views[0] : null;
        }

        /// <summary>
        /// Used by `ResolveLayoutBuilder` only when the built-in collection returns no policy.
        /// </summary>
        protected abstract ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder();

        /// <summary>
        /// 获取水平坐标轴布局
        /// </summary>
        /// <returns>水平坐标轴布局</returns>
        protected CoordinateAxisView GetHorizontalAxisLayout()
        {
            // The first call builds the layout through the virtual `CreateOrientationLayout`.
            // Later calls return the same instance, so render, hit test and scroll all work on one
            // object.
            return horizontalAxisLayout ?? (horizontalAxisLayout = CreateOrientationLayout(GrapeCity.DataVisualization.Chart.Orientation.Horizontal));
        }

        /// <summary>
        /// 获取竖直坐标轴布局
        /// </summary>
        /// <returns>竖直坐标轴布局</returns>
        protected CoordinateAxisView GetVerticalAxisLayout()
        {
            return verticalAxisLayout ?? (verticalAxisLayout = CreateOrientationLayout(GrapeCity.DataVisualization.Chart.Orientation.Vertical));
        }

        protected ICoordinateSystemLayoutPolicy ResolveLayoutBuilder()
        {
            // The policy is looked up from the built-in collection using the plot area option's
            // plugins and the definition's plugin collection.
            var policy = CoordinateSystemLayoutBuilders._defaultBuildInCoordinateSystemLayoutBuilderCollection()._coordinateSystemLayoutPolicy(this, definition._getPlotAreaOption().plugins, definition._pluginCollection);
            return policy ?? CreateFallbackLayoutBuilder();
        }

        protected override ICartesianScrollable CreatePlotListView()
        {
            return new CartesianSystemRenderer(this);
        }

        public virtual void _renderCartesianSystem(IRenderSurface surface, IRenderState state)
        {
        }

        protected override void RenderAfter(IRenderSurface surface, IRenderState state)
        {
            // The plot list draws the system only when labels are not being rendered. Axis layouts
            // below are rendered in both cases.
            if (state._renderLabel == false)
            {
                plotListView._renderCartesianSystem(surface, state);
            }

            // Axes are rendered after the plot content and before the base class's after-render
            // step.
            RenderAxisLayouts(surface, state);
            base.RenderAfter(surface, state);
        }

        protected void RenderAxisLayouts(IRenderSurface surface, IRenderState state)
        {
            GetHorizontalAxisLayout()._render(surface, state);
            GetVerticalAxisLayout()._render(surface, state);
        }

        protected void ApplyPlotAreaFill(IRenderSurface surface)
        {
            ChartOptionConverter._copyFillStyleFromStyleOption(surface, definition._getPlotAreaOption().innerPlotAreaStyle);
        }

        protected void ApplyPlotAreaLine(IRenderSurface surface)
        {
            ChartOptionConverter._copyLineStyleFromStyleOption(surface, definition._getPlotAreaOption().innerPlotAreaStyle);
            // If the plot area style supplied no stroke, the default style colour is applied so
            // the line always has a stroke.
            if (surface.stroke == null)
            {
                StyleBuilder._applyStroke(surface, ChartColor._defaultStyleColor());
            }
        }

        /// <summary>
        /// 按照标尺构建视图
        /// </summary>
        protected virtual IAxisView BuildAxisView(ICoordinateSystemView view, IAxisDefinition axisDefinition)
        {
            // The builder is obtained by asking the definition for the interface by name. A
            // definition that does not expose it produces no axis view.
            if (axisDefinition.queryInterface(nameof(IAxisViewBuilder)) is IAxisViewBuilder builder)
            {
                return builder.buildAxisView(view, axisDefinition);
            }

            return null;
        }

        /// <summary>
        /// 构建指定方向的坐标轴视图
        /// </summary>
        /// <param name="orientation">布局方向</param>
        protected virtual CoordinateAxisView CreateOrientationLayout(GrapeCity.DataVisualization.Chart.Orientation orientation)
        {
            return new CoordinateAxisView(this, orientation);
        }

        public override void _resetData()
        {
            // Looks up the tracker attached to this system. A null result means there are no
            // cluster groups to reset.
            var tracker = ClusterGroupTracker._barExtension(this);

            if (tracker != null)
            {
                tracker._resetClusterGroups();
            }

            // Every axis data model is reset, so the next `_layoutData` builds scales from fresh
            // data.
            ArrayExtensions.forEach(_getHorizontalAxisViews(), axisView => axisView._resetAxisDataModel());
            ArrayExtensions.forEach(_getVerticalAxisViews(), axisView => axisView._resetAxisDataModel());
        }

        public override void _layoutData()
        {
            base._layoutData();

            // Additionals run before scales are created. Each call receives the full list of axes
            // of the same orientation.
            ArrayExtensions.forEach(_getHorizontalAxisViews(), ApplyHorizontalAxisAdditional);
            ArrayExtensions.forEach(_getVerticalAxisViews(), ApplyVerticalAxisAdditional);

            ArrayExtensions.forEach(_getHorizontalAxisViews(), axisView => axisView._createAxisScale());
            ArrayExtensions.forEach(_getVerticalAxisViews(), axisView => axisView._createAxisScale());
            var plotViews = _getPlotViews();
            // Plots initialize their axes only after all scales exist. Each plot view here is used
            // as an `ICartesianPlotView`.
            for (var index = default(int); index < plotViews.Length; index++)
            {
                (plotViews[index] as ICartesianPlotView)._initAxis();
            }

            // Runs last because it reads `_hasScale` and adjusts scale domains that the previous
            // steps created.
            AdjustAxisOrigins();
        }

        protected override void LayoutCore(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            base.LayoutCore(surface, rectangle, state);

            // The old manager is disposed first, so at most one scrollbar manager is alive after
            // layout.
            if (scrollbarManager != null)
            {
                scrollbarManager.dispose();
                scrollbarManager = null;
            }

            if (_canScroll())
            {
                scrollbarManager = new ScrollbarManager(this);
            }
        }

        /// <summary>
        /// 查找与绘图定义匹配的坐标轴定义
        /// </summary>
        /// <param name="axisDefinitions">坐标轴定义列表</param>
        /// <param name="plotDefinition">绘图定义</param>
        /// <param name="axisOption">坐标轴选项</param>
        protected IAxisDefinition FindPlotViewForAxis(System.Collections.Generic.List<IAxisDefinition> axisDefinitions, IPlotDefinition2 plotDefinition, IAxis2 axisOption)
        {
            var swapAxes = plotDefinition._plotConfigOption.swapAxes;
            var plotName = plotDefinition._plotOption.name;
            var filter = new AxisOptionFilter();

            filter.Option = axisOption;
            // The X axis is horizontal unless `swapAxes` is set, and any other axis type is
            // vertical unless `swapAxes` is set. For example, `type` X with `swapAxes` true gives
            // `Vertical`.
            filter.Orientation = (axisOption.type == GrapeCity.DataVisualization.Options.AxisType.X) ? (swapAxes ? GrapeCity.DataVisualization.Chart.Orientation.Vertical : GrapeCity.DataVisualization.Chart.Orientation.Horizontal) : (swapAxes ? GrapeCity.DataVisualization.Chart.Orientation.Horizontal : GrapeCity.DataVisualization.Chart.Orientation.Vertical);

            // Keeps only definitions whose option is the same object as `axisOption`.
            axisDefinitions = ArrayExtensions.filter(axisDefinitions, axis => axis._option == filter.Option);
            // No match gives null. A single match is accepted if it lists this plot's name or
            // already has the expected orientation. Several matches are narrowed to the first one
            // with the expected orientation.
            if (axisDefinitions.Count == 0)
            {
                return null;
            }
            else if (axisDefinitions.Count == 1)
            {
                var single = ArrayExtensions.Get(axisDefinitions, 0);
                if (ArrayExtensions.indexOf(single._option.plots, plotName) >= 0)
                {
                    return single;
                }
                else if (single._orientation == filter.Orientation)
                {
                    return single;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return PolygonHelper.FindFirst(axisDefinitions, axis => axis._orientation == filter.Orientation);
            }
        }

        /// <summary>
        /// 获取布局轴视图列表
        /// </summary>
        /// <param name="axisDefinition">坐标轴定义</param>
        protected virtual System.Collections.Generic.List<IAxisView> GetAxisViewsForPlot(IAxisDefinition axisDefinition, System.Nullable<bool> reversed)
        {
            // `result` starts empty, so a definition with neither orientation yields an empty
            // list.
            var filter = new AxisViewFilter();
            var result = new System.Collections.Generic.List<IAxisView>();

            filter.TargetPlot = axisDefinition;
            if (axisDefinition._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
            {
                // Views are matched by sharing the same option object as the definition.
                result = ArrayExtensions.filter(_getHorizontalAxisViews(), axisView => axisView._getDefinition()._option == filter.TargetPlot._option);
            }
            else if (axisDefinition._orientation == GrapeCity.DataVisualization.Chart.Orientation.Vertical)
            {
                result = ArrayExtensions.filter(_getVerticalAxisViews(), axisView => axisView._getDefinition()._option == filter.TargetPlot._option);
            }

            return result;
        }

        protected void AdjustAxisOrigins()
        {
            var firstHorizontal = GetFirstHorizontalAxisView();
            var firstVertical = GetFirstVerticalAxisView();

            // A horizontal axis without a scale takes its origin from the first vertical axis. The
            // first vertical axis's domain is then extended with this axis's origin; for example,
            // an origin of 5 passes the list [5] to `_adjustScaleDomain`.
            foreach (var axisView in _getHorizontalAxisViews())
            {
                // Axes that already have a scale are left unchanged.
                if (axisView._scaleModel._hasScale() == false)
                {
                    if (firstVertical != null)
                    {
                        axisView._adjustOrigin(firstVertical._getDefinition()._option, firstVertical);
                        var origins = new System.Collections.Generic.List<double?>(){
                        axisView._getDefinition()._option.origin
                    };

                        firstVertical._scaleModel._adjustScaleDomain(firstVertical._getDefinition()._option, origins);
                    }
                }
            }

            // Mirrors the loop above, with vertical axes aligned against the first horizontal
            // axis.
            foreach (var axisView in _getVerticalAxisViews())
            {
                if (axisView._scaleModel._hasScale() == false)
                {
                    if (firstHorizontal != null)
                    {
                        axisView._adjustOrigin(firstHorizontal._getDefinition()._option, firstHorizontal);
                        var origins = new System.Collections.Generic.List<double?>(){
                        axisView._getDefinition()._option.origin
                    };

                        firstHorizontal._scaleModel._adjustScaleDomain(firstHorizontal._getDefinition()._option, origins);
                    }
                }
            }
        }

        public bool _canScroll()
        {
            // The plot list must allow scrolling first. After that, one scrollable orientation is
            // enough to return true.
            if (plotListView._canScroll() == false)
            {
                return false;
            }

            var horizontalLayout = GetHorizontalAxisLayout();
            var verticalLayout = GetVerticalAxisLayout();
            return horizontalLayout._canScroll() == false && verticalLayout._canScroll() == false ? false : true;
        }

        /// <summary>
        /// 计算绘图区
        /// </summary>
        /// <returns>绘图区</returns>
        protected virtual IRectangle GetPlotRectangle()
        {
            return plotListView._getRectangle();
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            // Only answers for this view's own z-level.
            if (_zLevel != zLevel)
            {
                return null;
            }

            // Plot content is tested first, then vertical axes, then horizontal axes. The first
            // non-null hit wins.
            var hit = base._hitTest(point, zLevel, predicate);
            if (hit != null)
            {
                return hit;
            }

            hit = GetVerticalAxisLayout()._hitTest(point, zLevel, predicate);
            if (hit != null)
            {
                return hit;
            }

            hit = GetHorizontalAxisLayout()._hitTest(point, zLevel, predicate);
            return hit != null ? hit : null;
        }

        public System.Collections.Generic.List<IAxisView> _getHorizontalAxisViews()
        {
            return horizontalAxisViews;
        }

        public System.Collections.Generic.List<IAxisView> _getVerticalAxisViews()
        {
            return verticalAxisViews;
        }

        /// <summary>
        /// 返回绘图区的最小尺寸
        /// </summary>
        /// <returns>绘图区的最小尺寸</returns>
        public SizeOption _innerMinSize()
        {
            return definition._getPlotAreaOption().innerMinSize;
        }

        public bool _horizontalCanScroll()
        {
            return GetHorizontalAxisLayout()._canScroll();
        }

        public bool _verticalCanScroll()
        {
            return GetVerticalAxisLayout()._canScroll();
        }

        private void ApplyHorizontalAxisAdditional(IAxisView axisView)
        {
            // Each axis receives the built-in additionals together with the plugins from the data
            // visualization config option and the definition's plugin collection.
            AxisAdditionalRegistry._buildInAxisAddtionals()._applyAxisViewAddtional(axisView, _getHorizontalAxisViews(), definition._getDvConfigOption().plugins, definition._pluginCollection);
        }

        private void ApplyVerticalAxisAdditional(IAxisView axisView)
        {
            AxisAdditionalRegistry._buildInAxisAddtionals()._applyAxisViewAddtional(axisView, _getVerticalAxisViews(), definition._getDvConfigOption().plugins, definition._pluginCollection);
        }

        public override void dispose()
        {
            // The base is disposed first, then any scrollbar manager still alive from the last
            // layout.
            base.dispose();

            if (scrollbarManager != null)
            {
                scrollbarManager.dispose();
                scrollbarManager = null;
            }
        }

        public IScrollbar _createScrollbar(GrapeCity.DataVisualization.Chart.Orientation orientation)
        {
            // No scrollbar is built for an orientation whose scrollable flag is false.
            if ((orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal && horizontalScrollable == false) ||
                (orientation == GrapeCity.DataVisualization.Chart.Orientation.Vertical && verticalScrollable == false))
            {
                return null;
            }

            // Without a DOM manager for the plot area's view, no scrollbar can be created, so null
            // is returned.
            var zoomButtonFactory = ControlService._domManager(_getLayoutView()._getPlotAreaView().GetDvView());
            if (zoomButtonFactory == null)
            {
                return null;
            }

            var plotRectangle = GetPlotRectangle();
            var listRectangle = plotListView._getRectangle();
            IRectangle scrollRectangle = default;

            if (orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
            {
                // Overflow is how far the plot rectangle extends past the plot list's right edge,
                // clamped at zero. For example, with a plot right of 500 and a list right of 480,
                // the scrollbar is 20 narrower than the plot.
                var overflow = MathHelper.larger(0, plotRectangle.right - listRectangle.right);

                scrollRectangle = new Rectangle(plotRectangle.Left, plotRectangle.Top, plotRectangle.width - overflow, plotRectangle.height);
            }
            else
            {
                // Same as above for height, using the bottom edges.
                var overflow = MathHelper.larger(0, plotRectangle.bottom - listRectangle.bottom);

                scrollRectangle = new Rectangle(plotRectangle.Left, plotRectangle.Top, plotRectangle.width, plotRectangle.height - overflow);
            }

            // The plot list's logical size is passed alongside the visible rectangle.
            return ScrollbarBuilder._buildScrollbar(orientation, scrollRectangle, plotListView._getLogicSize(), zoomButtonFactory);
        }

        public virtual void _scrollTo(double x, double y)
        {
            // The plot list and both axis layouts receive the same offsets, so the axes stay in
            // step with the content.
            plotListView._scrollTo(x, y);

            GetHorizontalAxisLayout()._scrollTo(x, y);
            GetVerticalAxisLayout()._scrollTo(x, y);
        }

        public bool _isHitTested(double x, double y)
        {
            // Hit testing for scrolling uses the plot rectangle, not the plot list rectangle.
            return GetPlotRectangle().contains(new Point2D(x, y));
        }

        /// <summary>
        /// Holds the values captured by the lambdas in `FindPlotViewForAxis`.
        /// </summary>
        private sealed class AxisOptionFilter
        {
            public IAxis2 Option;
            public GrapeCity.DataVisualization.Chart.Orientation Orientation;

            public AxisOptionFilter()
            {
            }
        }

        private sealed class AxisViewFilter
        {
            public IAxisDefinition TargetPlot;

            public AxisViewFilter()
            {
            }
        }
    }

    /// <summary>
    /// Serves as the plot list view created by `CreatePlotListView`. It draws its owner's Cartesian
    /// content, but only at its own z-level.
    /// </summary>
    internal class CartesianSystemRenderer : ScrollableCoordinateSystemView<ICartesianCoordinateSystem>, ICartesianScrollable, IRectangleView
    {
        public CartesianSystemRenderer(ICartesianCoordinateSystem system) : base(system)
        {
        }

        public void _renderCartesianSystem(IRenderSurface surface, IRenderState state)
        {
            // The closure carries the renderer and state into the group callback.
            var closure = new RenderClosure();

            closure.Renderer = this;
            closure.RenderContext = state;

            if (_zLevel == closure.RenderContext._currentZLevel)
            {
                // When not scrollable, the content is drawn inside a named group whose region is
                // this view's rectangle. When scrollable, it is drawn straight onto the surface.
                if (_canScroll() == false)
                {
                    var rectangle = _getRectangle();
                    var groupName = TextResources.DecodeText("", 60939);
                    var region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(new System.Nullable<double>(rectangle.Left), new System.Nullable<double>(rectangle.Top), new System.Nullable<double>(rectangle.width), new System.Nullable<double>(rectangle.height));

                    // The callback renders through the owner using the group's surface rather than
                    // the outer one.
                    surface.drawGroup(groupName, region, default(IMatrix), new RenderCallback(groupSurface => closure.Renderer.Owner._renderCartesianSystem(groupSurface, closure.RenderContext)));
                }
                else
                {
                    Owner._renderCartesianSystem(surface, closure.RenderContext);
                }
            }
        }

        private sealed class RenderClosure
        {
            public CartesianSystemRenderer Renderer;
            public IRenderState RenderContext;

            public RenderClosure()
            {
            }
        }
    }
}
