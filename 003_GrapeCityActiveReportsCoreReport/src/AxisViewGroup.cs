using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// [en] Implements the axis array, including the scroll area and scene area.
    /// [zh-cn] 实现轴数组，包含滚动区和场景区。
    /// </summary>
    internal abstract class AxisViewGroup<TAxisView> : PolarViewBase<IPlotView, IParallelAxisOptionSource, IPlotListView>, IAxisContainerView, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding, IRectangularBounds, IStyleHolder, IScrollHost where TAxisView : ICategoryAxisView
    {
        /// <summary>
        /// [en] Initialize.
        /// [zh-cn] 初始化。
        /// </summary>
        /// <param name="plotView">[en]IPlotView</param>
        /// <param name="optionSource">[en]IParallelAxisOptionSource</param>
        public AxisViewGroup(IPlotView plotView, IParallelAxisOptionSource optionSource)
            : base(plotView, optionSource)
        {
            layoutRect = new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            axisViews = new System.Collections.Generic.List<TAxisView>();
            axisScroll = null;
            axisGroupView = null;
            axisGroup = null;
            axisTranslateX = ChartDataLoader.GetDoubleValue(0);
            axisTranslateY = ChartDataLoader.GetDoubleValue(0);
            horizontalScrollEnabled = ChartDataLoader.GetIntValue(1) != 0;
            verticalScrollEnabled = ChartDataLoader.GetIntValue(1) != 0;
        }

        /// <summary>
        /// ----dealWithAxisScroll
        /// [en] Deal with AxisScroll.
        /// [zh-cn] 处理滚动条。
        /// </summary>
        private IScrollable axisScroll;

        /// <summary>
        /// [en]the axis scroll group.
        /// [zh-cn]滚动条所在的组。
        /// </summary>
        private IScrollableView axisGroupView;

        /// <summary>
        /// ----axisGroup
        /// [en] Axis group.
        /// [zh-cn] 轴所在组。
        /// </summary>
        private IRenderLayer axisGroup;

        /// <summary>
        /// ----axisTranslate
        /// [en] Translate of axis group.
        /// [zh-cn] 轴组transform变换x方向。
        /// </summary>
        private double axisTranslateX;

        /// <summary>
        /// ----axisTranslate
        /// [en] Translate of axis group.
        /// [zh-cn] 轴组transform变换y方向。
        /// </summary>
        private double axisTranslateY;

        /// <summary>
        /// [en] Axis view list.
        /// [zh-cn] 坐标轴视图列表。
        /// </summary>
        protected readonly List<TAxisView> axisViews;

        /// <summary>
        /// ----enabledScrollX
        /// [en] If the x direction scrolling is enabled. Default is true.
        /// [zh-cn] X方向滚动是否开启。默认值：true。
        /// </summary>
        protected bool horizontalScrollEnabled;

        /// <summary>
        /// ----enabledScrollY
        /// [en] If the y direction scrolling is enabled. Default is true.
        /// [zh-cn] Y方向滚动是否开启。默认值：true。
        /// </summary>
        protected bool verticalScrollEnabled;

        /// <summary>
        /// [en] Logical rectangle of the plot area.
        /// [zh-cn] 绘图区的逻辑矩形。
        /// </summary>
        private IRectangle layoutRect;

        /// <summary>
        /// [en] Cached style of the axis.
        /// [zh-cn] 缓存的轴样式。
        /// </summary>
        private IStyle2 axisStyle;

        /// <summary>
        /// [en] Get the coordinate system layout policy.
        /// [zh-cn] 获取坐标系布局策略。
        /// </summary>
        /// <returns>[en]ICoordinateSystemLayoutPolicy</returns>
        protected abstract ICoordinateSystemLayoutPolicy CreateCoordinateSystem();

        /// <summary>
        /// [en] Set the axis view.
        /// [zh-cn] 设置轴视图。
        /// </summary>
        /// <param name="owner">[en]ICoordinateSystemView</param>
        /// <param name="axisDefinition">[en]AxisDefinition</param>
        /// <returns>[en]IAxisView</returns>
        protected abstract TAxisView CreateAxisView(ICoordinateSystemView owner, IAxisDefinition axisDefinition);

        /// <summary>
        /// [en] Build the axis group view.
        /// [zh-cn] 新建轴组视图。
        /// </summary>
        protected virtual void BuildAxisGroup()
        {
            axisGroupView = CreateAxisGroup(axisViews);
        }

        /// <summary>
        /// [en] Whether the axis is scrolling.
        /// [zh-cn] 轴是否在滚动。
        /// </summary>
        /// <returns></returns>
        protected bool IsUnzoomed()
        {
            var horizontalViewSize = _horizontalViewSize;
            var verticalViewSize = _verticalViewSize;

            return horizontalViewSize != 1 || verticalViewSize != 1;
        }

        /// <summary>
        /// [en] Get sceneAxisGroupView.
        /// [zh-cn] 得到sceneAxisGroupView。
        /// </summary>
        /// <param name="views">[en]IAxisView[]</param>
        /// <returns>[en]SceneAxisGroupView</returns>
        protected ScrollablePlotGroup CreateAxisGroup(List<TAxisView> views)
        {
            var categoryAxisViews = ArrayExtensions.Map(views, (TAxisView view) => (ICategoryAxisView)view);
            return new ScrollablePlotGroup(this, categoryAxisViews);
        }

        /// <summary>
        /// [en] Get default axis's definition.
        /// [zh-cn] 获取默认轴的定义。
        /// </summary>
        /// <param name="definitions">[en]AxisDefinition[]</param>
        /// <param name="plotDefinition">[en]IPlotDefinition</param>
        /// <param name="axisOption">[en]AxisOption</param>
        /// <returns>[en]AxisDefinition</returns>
        protected IAxisDefinition FindAxisDefinition(List<IAxisDefinition> definitions, IPlotDefinition2 plotDefinition, IAxis2 axisOption)
        {
            if (axisOption == null) return null;

            var swapAxes = plotDefinition._plotConfigOption.swapAxes;
            var plotName = plotDefinition._plotOption.name;
            IAxisDefinition result = default;

            var orientation = (!swapAxes) ? (axisOption.type == GrapeCity.DataVisualization.Options.AxisType.X ? GrapeCity.DataVisualization.Chart.Orientation.Horizontal : GrapeCity.DataVisualization.Chart.Orientation.Vertical) : (axisOption.type == GrapeCity.DataVisualization.Options.AxisType.X ? GrapeCity.DataVisualization.Chart.Orientation.Vertical : GrapeCity.DataVisualization.Chart.Orientation.Horizontal);
            definitions = ArrayExtensions.filter(definitions, item => item._option == axisOption);
            if (definitions.Count == 0) return null;
            if (definitions.Count != 1)
            {
                return PolygonHelper.FindFirst(definitions, item => item._orientation == orientation);
            }

            result = ArrayExtensions.Get(definitions, 0);
            if (ArrayExtensions.indexOf(result._option.plots, plotName) < 0)
            {
                if (result._orientation == orientation) return result;
                return null;
            }

            return result;
        }

        /// <summary>
        /// [en] Return box axis if it exits, otherwise return axis if exists.
        /// [zh-cn] 如果已有箱线图轴，则返回该轴；否则返回指定的轴。
        /// </summary>
        /// <param name="axisDefinition">[en]AxisDefinition</param>
        /// <param name="categoryValue">[en]Orientation</param>
        /// <returns>[en]IAxisView</returns>
        protected TAxisView FindAxisView(IAxisDefinition axisDefinition, ICategoryValue categoryValue)
        {
            TAxisView result = default;
            IAxisDefinition viewDefinition = default;
            IAxis2 option = axisDefinition._option;

            if (option == definition._getParallelAxisOption() || option.plots.Count == 0)
            {
                result = default(TAxisView);
                return result;
            }

            foreach (TAxisView view in axisViews)
            {
                viewDefinition = view._getDefinition();

                if (option == viewDefinition._option)
                {
                    if (axisDefinition._orientation == viewDefinition._orientation)
                    {
                        result = (TAxisView)view;

                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// [en] Get axis definition.
        /// [zh-cn] 获取轴的定义。
        /// </summary>
        /// <param name="optionSource">[en]ChartBase</param>
        /// <param name="plotDefinition">[en]WindowRenderer</param>
        /// <param name="axisOption">[en]AxisOption</param>
        /// <returns>[en]AxisDefinition</returns>
        protected IAxisDefinition BuildAxisDefinition(IParallelAxisOptionSource optionSource, IPlotDefinition2 plotDefinition, IAxis2 axisOption)
        {
            return AxisDefinitionBuilders._defaultBuildInAxisDefinitionBuilders()._axisDefinition(optionSource, plotDefinition, axisOption, axisOption.plugins);
        }

        /// <summary>
        /// [en] Create LayoutObject.
        /// [zh-cn] 创建布局对象。
        /// </summary>
        /// <returns>[en]ILayoutObject</returns>
        protected override IPlotListView CreatePlotListView()
        {
            return new ScrollableCoordinateSystemView<IAxisContainerView>(this);
        }

        /// <summary>
        /// [en] Reset data.
        /// [zh-cn] 重置数据。
        /// </summary>
        public override void _resetData()
        {
            ArrayExtensions.setLength(axisViews, 0);
        }

        /// <summary>
        /// [en] Layout data.
        /// [zh-cn] 分配资源。
        /// </summary>
        public override void _layoutData()
        {
            base._layoutData();

            ArrayExtensions.forEach(axisViews, (TAxisView view) => view._createAxisScale());
            BuildAxisGroup();
        }

        /// <summary>
        /// [en] Overrides the parent class.
        /// [zh-cn] 家族重写
        /// </summary>
        /// <param name="surface">[en]RendererContext</param>
        /// <param name="bounds">[en]WholeArea</param>
        /// <param name="state">[en]IAreaContext</param>
        protected override void LayoutCore(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            SetBounds(bounds);
            ICoordinateSystemLayoutPolicy layoutPolicy = CreateCoordinateSystem();
            axisTranslateX = 0;
            axisTranslateY = 0;

            if (IsUnzoomed())
            {
                var scrollRect = bounds.clone();
                if (_horizontalViewSize != 1) scrollRect.width /= _horizontalViewSize;
                if (_verticalViewSize != 1) scrollRect.height /= _verticalViewSize;

                var projection = layoutPolicy._layoutCoordinateSystem(surface, scrollRect, state, this);
                layoutRect = projection._plotLogicRect;
            }
            else
            {
                var projection2 = layoutPolicy._layoutCoordinateSystem(surface, bounds, state, this);
                layoutRect = projection2._plotLogicRect;
            }

            if (axisGroupView != null) axisGroupView._layout(surface, bounds, state);

            base.LayoutCore(surface, bounds, state);

            if (axisScroll != null)
            {
                axisScroll.dispose();
                axisScroll = null;
            }

            if (IsUnzoomed())
            {
                axisScroll = new ScrollbarManager(this);
            }
        }

        /// <summary>
        /// [en] Overrides the parent class.
        /// [zh-cn] 家族重写。
        /// </summary>
        /// <param name="surface">[en]RendererContext</param>
        /// <param name="state">[en]CoreEnum.Layer</param>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            var me = this;

            if (state._renderLabel || layoutRect == null)
            {
                return;
            }

            if (IsUnzoomed())
            {
                var rect = _rectangle();
                axisGroup = surface.createGroup(TextResources.DecodeText("", 57671), null, _transform, rect, rect.width / _horizontalViewSize, rect.height / _verticalViewSize, axisTranslateX, axisTranslateY, context => me.DrawBorder(context, state));
            }
            else
            {
                axisGroup = null;
                DrawBorder(surface, state);
            }
        }

        /// <summary>
        /// [en] Refresh the axis group.
        /// [zh-cn] 刷新轴组。
        /// </summary>
        private void RefreshAxisGroup()
        {
            if (axisGroup != null)
            {
                axisGroup.offsetX = axisTranslateX;
                axisGroup.offsetY = axisTranslateY;
                axisGroup.flush();
            }
        }

        /// <summary>
        /// ----handlerAxis
        /// [en] Render axis.
        /// [zh-cn] 渲染轴。
        /// </summary>
        /// <param name="surface">[en]RendererContext</param>
        /// <param name="state">[en]CoreEnum.Layer</param>
        protected override void RenderAfter(IRenderSurface surface, IRenderState state)
        {
            axisGroupView._render(surface, state);

            base.RenderAfter(surface, state);
        }

        /// <summary>
        /// [en] Draw border.
        /// [zh-cn] 绘制边框。
        /// </summary>
        /// <param name="surface">[en]RendererContext</param>
        /// <param name="state">[en]CoreEnum.Layer</param>
        private void DrawBorder(IRenderSurface surface, IRenderState state)
        {
            //draw border
            surface.beginTransform();
            StyleBuilder._applyStyle(surface, _getStyle());

            var strokeWidth = surface.strokeWidth;
            if (!ColorUtilities._isTransparent(surface.fill) || (strokeWidth != null && strokeWidth > 0))
            {
                surface.drawRect(_getLeft(), _getTop(), _getWidth(), _getHeight(), null, null);
            }

            surface.restoreTransform();
        }

        /// <summary>
        /// [en] Overrides the parent class.
        /// [zh-cn] 重写父类。
        /// </summary>
        public override void dispose()
        {
            base.dispose();

            if (axisScroll != null)
            {
                axisScroll.dispose();
                axisScroll = null;
            }
        }

        /// <summary>
        /// [en] Overrides the parent class.
        /// [zh-cn] 重写父类。
        /// </summary>
        /// <param name="point">[en]Vector</param>
        /// <param name="zLevel">[en]CoreEnums.Layer</param>
        /// <param name="tester">[en]IHitTester</param>
        /// <returns></returns>
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> tester)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }

            PlotElementInfo hitSeriesView = base._hitTest(point, zLevel, tester);
            if (hitSeriesView != null)
            {
                return hitSeriesView;
            }

            hitSeriesView = axisGroupView != null ? axisGroupView._hitTest(point, zLevel, tester) : null;
            if (hitSeriesView != null)
            {
                return hitSeriesView;
            }

            return null;
        }

        /// <summary>
        /// [en] Overrides the parent class.
        /// [zh-cn] 不提供数据视图
        /// </summary>
        public void _traverseAxisView<TContext>(IViewVisitor<ICategoryAxisView, TContext> visitor, TContext context) where TContext : IEventState
        {
            ViewArrayTraverser._traverseViewArray(visitor, axisViews, context);
        }

        /// <summary>
        /// [en] Attach axis view.
        /// [zh-cn] 附加轴视图。
        /// </summary>
        /// <param name="axisOption">[en]AxisOption</param>
        /// <param name="plotDefinition">[en]WindowRenderer</param>
        /// <param name="categoryValue">[en]AxisOrientation</param>
        /// <returns>[en]IAxisView</returns>
        public ICategoryAxisView _attachAxisView(IAxis2 axisOption, IPlotDefinition2 plotDefinition, ICategoryValue categoryValue)
        {
            if (axisOption != null && axisOption.type != GrapeCity.DataVisualization.Options.AxisType.X && axisOption.type != GrapeCity.DataVisualization.Options.AxisType.Y)
            {
                throw new ChartTypeException(GrapeCity.DataVisualization.Chart.ErrorCode.AttachAxisViewIllegalAxisType);
            }

            var parallelAxisOption = definition._getParallelAxisOption();
            var axisDefinition = FindAxisDefinition(definition._axisDefinitions, plotDefinition, axisOption);
            if (axisDefinition == null)
            {
                IAxis2 mergeOption;
                if (axisOption != null)
                {
                    if (parallelAxisOption != null) AxisOptionMerger._mergeFromParallelAxisOption(axisOption, parallelAxisOption);
                    mergeOption = axisOption;
                }
                else if (parallelAxisOption != null)
                {
                    mergeOption = parallelAxisOption;
                }
                else
                {
                    mergeOption = AxisFactory._buildEmptyAxis(GrapeCity.DataVisualization.Options.AxisType.Y);
                }

                axisDefinition = BuildAxisDefinition(definition, plotDefinition, mergeOption);
            }
            else
            {
                if (parallelAxisOption != null) AxisOptionMerger._mergeFromParallelAxisOption(axisDefinition._option, parallelAxisOption);
            }

            var definedAxisView = FindAxisView(axisDefinition, categoryValue);
            if (definedAxisView != null)
            {
                categoryValue._updateIndex(definedAxisView._getCategoryValue()._getIndex());

                return definedAxisView;
            }

            var newAxisView = CreateAxisView(this, axisDefinition);
            if (newAxisView != null)
            {
                var views = axisViews;
                var index = views.Count;

                for (var i = views.Count - 1; i >= 0; i--)
                {
                    var category = categoryValue._getIndex();
                    var axisView = ArrayExtensions.Get(views, i);
                    if (category == axisView._getCategoryValue()._getIndex())
                    {
                        index = i + 1;

                        break;
                    }
                }

                newAxisView._setCategoryValue(categoryValue);
                categoryValue._updateIndex(index);
                ArrayExtensions.splice(views, index, 0, newAxisView);

                for (var i2 = index + 1; i2 < views.Count; i2++)
                {
                    var axisView2 = ArrayExtensions.Get(views, i2);
                    axisView2._getCategoryValue()._updateIndex(i2);
                }
            }

            return newAxisView;
        }

        /// <summary>
        /// [en] Create scrollbar.
        /// [zh-cn] 创建滚动条。
        /// </summary>
        /// <param name="orientation">[en]Orientation</param>
        /// <returns>[en]ScrollBar</returns>        
        public IScrollbar _createScrollbar(GrapeCity.DataVisualization.Chart.Orientation orientation)
        {
            if (orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
            {
                if (_horizontalViewSize == 1 || !horizontalScrollEnabled)
                {
                    return null;
                }
            }
            else if (orientation == GrapeCity.DataVisualization.Chart.Orientation.Vertical)
            {
                if (_verticalViewSize == 1 || !verticalScrollEnabled)
                {
                    return null;
                }
            }

            var domManager = ControlService._domManager(_getLayoutView()._getPlotAreaView().GetDvView());
            if (domManager == null) return null;
            var rect = _rectangle();
            var size = new RegionSize(rect.width / _horizontalViewSize, rect.height / _verticalViewSize);
            var scrollbarMargin = 49;
            var newRect = new Rectangle(rect.left, rect.top, orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal ? rect.width : rect.width + scrollbarMargin, orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal ? rect.height + scrollbarMargin : rect.height);
            return ScrollbarBuilder._buildScrollbar(orientation, newRect, size, domManager);
        }

        /// <summary>
        /// ----scrollTo
        /// [en] Scroll to coordinates.
        /// [zh-cn] 滚动到该坐标。
        /// </summary>
        /// <param name="offsetX">[en]x offset</param>
        /// <param name="offsetY">[en]y offset</param>
        public void _scrollTo(double offsetX, double offsetY)
        {
            if (IsUnzoomed())
            {
                // 记录次轴滚动的大小
                axisTranslateX = offsetX;
                axisTranslateY = offsetY;

                // 设置偏移位置
                RefreshAxisGroup();
            }

            plotListView._scrollTo(offsetX, offsetY);

            if (axisGroupView != null)
            {
                axisGroupView._scrollTo(offsetX, offsetY);
            }
        }

        public bool _isHitTested(double x, double y)
        {
            return _rectangle().contains(new Point2D(x, y));
        }

        public double _getLeft()
        {
            return layoutRect.left;
        }

        public double _getTop()
        {
            return layoutRect.top;
        }

        public double _getWidth()
        {
            return layoutRect.width;
        }

        public double _getHeight()
        {
            return layoutRect.height;
        }

        /// <summary>
        /// [en] The style of the axis.
        /// [zh-cn] 轴的样式。
        /// </summary>
        /// <returns>[en]DvStyle</returns>
        public IStyle2 _getStyle()
        {
            if (axisStyle == null)
            {
                axisStyle = StyleBuilder._buildStyle(null, null, 1, null, 0, null, null);
                StyleBuilder._applyStroke(axisStyle, ChartColor._defaultStyleColor());
                ChartOptionConverter._applyStyleOption(axisStyle, _getDefinition()._getPlotAreaOption().innerPlotAreaStyle);
            }

            return axisStyle;
        }
    }
}
