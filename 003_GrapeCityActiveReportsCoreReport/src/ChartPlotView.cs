/*
 * Builds and drives a chart's top-level view. It holds an optional header title, an optional
 * footer title and the plot-area views. The plot areas come one per configured plot area or, when
 * none are configured, one per plot option stacked in rows. The constructor reads the chart
 * configuration from the definition and creates these child views once. _layout insets the given
 * rectangle by border width and padding, puts the header at the top and the footer at the bottom,
 * and hands the rest to a PlotAreaAnalyzer. _render draws the border and fill inside a transformed
 * group, then header, footer, plot areas and any tracker layer, while hit testing visits the
 * children in reverse and ends with the chart itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Css;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.TypeScript;
using DimensionType = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Root chart view: it has no owner view or parent, reports itself as a Control element, and
    /// exposes its children both as views and, where they implement it, as IPlotAreaModel.
    /// </summary>
    internal class ChartPlotView : IChartView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IRectangularBounds,
        IStyleHolder, IDisposableView, IElementView, IChartBinding, IChartLayout
    {
        /// <summary>
        /// Built once by _getDefaultStyle; ApplyStyles always applies a clone, so the cached object
        /// is never handed to a render surface.
        /// </summary>
        private IStyle2 defaultStyle;
        /// <summary>
        /// Holds Rectangle.ReadOnlyRect until _layout stores a clone of the layout rectangle
        /// through _setRectangle.
        /// </summary>
        private IRectangle rectangle;
        /// <summary>
        /// Created on the first _widgetLayer call; RenderContent draws it only when it exists.
        /// </summary>
        private TrackerRenderer widgetLayer;
        protected readonly IDvDefinition definition;
        protected readonly HeaderView headerView;
        protected readonly FooterView footerView;
        /// <summary>
        /// Filled once in the constructor; list order is drawing order, and _hitTest walks it in
        /// reverse.
        /// </summary>
        protected readonly List<IPlotView2> plotAreaViews;
        /// <summary>
        /// Built lazily by _getStyle and then reused for border drawing and for the stroke inset in
        /// GetInnerRect.
        /// </summary>
        private IStyle2 style;
        /// <summary>
        /// These four bounds stay zero until the first _layout call and are returned by _getLeft,
        /// _getTop, _getWidth and _getHeight.
        /// </summary>
        private double layoutLeft;
        private double layoutTop;
        private double layoutWidth;
        private double layoutHeight;

        /// <summary>
        /// Null header or footer factories fall back to TextLabelElement2 and ChartFooter; the
        /// transform starts null, so drawGroup gets no transform until one is set.
        /// </summary>
        public ChartPlotView(IDvDefinition definition, ChartLayoutFactory headerCreator, ChartViewFactory footerCreator)
        {
            _transform = null;
            this.definition = definition;
            // GetChartOption reads definition._dvConfigOption, so the definition must be assigned
            // before the header, footer and plot areas are created.
            headerView = InitHeader(GetChartOption(), headerCreator);
            footerView = InitFooter(GetChartOption(), footerCreator);
            plotAreaViews =
                InitPlotArea(GetChartOption().plotAreas, this.definition._plotOptions);
            _zLevel = 0;
            _zIndex = 0;
            _visible = true;
            rectangle = Rectangle.ReadOnlyRect;
        }

        public IView _getOwnerView()
        {
            return null;
        }

        public bool _isVisible()
        {
            return _visible;
        }

        public IStyle2 _getDefaultStyle()
        {
            // The base style has zero stroke width and empty colour and font values, so the text
            // style and style options applied after it in ApplyStyles decide the real look.
            if (defaultStyle == null)
            {
                defaultStyle = StyleBuilder._buildStyle(null, null, null, null, null, null,
                    null);
                defaultStyle.strokeWidth = 0d;
                defaultStyle.fontSize = "";
                defaultStyle.fontFamily = null;
                defaultStyle.Fill = new ChartColor("");
                defaultStyle.stroke = new ChartColor("");
                defaultStyle.textFill = "";
            }

            return defaultStyle;
        }

        /// <summary>
        /// Forwards data layout to each plot area in list order.
        /// </summary>
        public void _layoutData()
        {
            foreach (var plotAreaView in plotAreaViews)
            {
                plotAreaView._layoutData();
            }
        }

        protected IChartConfig GetChartOption()
        {
            return definition._dvConfigOption;
        }

        protected PaddingOption3 GetPadding()
        {
            return GetChartOption().padding;
        }

        /// <summary>
        /// The header, footer and plot areas are laid out inside the border-and-padding inset, not
        /// the full bounds.
        /// </summary>
        protected void LayoutInsetArea(IRenderSurface context, IRectangle rect, IRenderState tooltipper)
        {
            var paddingedRect = GetInnerRect(rect);
            LayoutHeaderFooter(context, paddingedRect, tooltipper);
        }

        /// <summary>
        /// The rectangle is inset by half the stroke width on each side so a stroke centred on the
        /// path stays inside the bounds: bounds 0,0,200,100 with width 4 draw at 2,2,196,96;
        /// content is rendered after the transform is restored, whatever the z level.
        /// </summary>
        protected void RenderBorder(IRenderSurface context, IRenderState tooltipper)
        {
            context.beginTransform();
            StyleBuilder._applyStyle(context, _getStyle());
            // A border or fill is drawn only when there is something visible, and only in the
            // render pass whose current z level is this view's.
            if (!ColorUtilities._isTransparent(context.Fill) || context.strokeWidth != null && context.strokeWidth > 0)
            {
                var borderWidth = context.strokeWidth.GetValueOrDefault();
                if (_zLevel == tooltipper._currentZLevel)
                {
                    context.drawRect(_getLeft() + borderWidth / 2, _getTop() + borderWidth / 2,
                        _getWidth() - borderWidth, _getHeight() - borderWidth, null, null);
                }
            }

            context.restoreTransform();
            RenderContent(context, GetInnerRect(_getRectangle()), tooltipper);
        }

        protected void LayoutHeaderFooter(IRenderSurface context, IRectangle rect, IRenderState tooltipper)
        {
            // The label lists are reset before and after layout, so child views start with empty
            // collections and nothing carries into later passes.
            tooltipper._headerLabels = new List<IRectangle>();
            tooltipper._footerLabels = new List<IRectangle>();
            context.beginTransform();
            ApplyStyles(context);
            // Cloning keeps the clamping and the later edits to remainder away from the caller's
            // rectangle.
            rect = rect.clone();
            if (rect.width < 0)
            {
                rect.width = 0;
            }

            if (rect.height < 0)
            {
                rect.height = 0;
            }

            var remainder = rect.clone();
            var headerView = this.headerView;
            if (headerView != null)
            {
                var measureResult = headerView._measure(context,
                    new RegionSize(rect.width, rect.height));
                // The header is centred at its measured width: a remainder 300 wide with a
                // 120-wide header starts 90 in, and the remainder then loses the header's height
                // from its top.
                var headerRect = new Rectangle(remainder.Left + (remainder.width - measureResult.Size.width) / 2,
                    remainder.Top, measureResult.Size.width, measureResult.Size.height);
                headerView._layout(context, headerRect, tooltipper);
                remainder.Top += headerRect.height;
                remainder.height -= headerRect.height;
            }

            var footerView = this.footerView;
            if (footerView != null)
            {
                var footerRemainder = remainder.clone();
                double width = footerRemainder.width;
                // The footer width defaults to the full remainder; Auto uses the measured width,
                // Number an absolute value and Percent a fraction of the remainder (0.5 of 300
                // gives 150); other keywords keep the full width.
                var footerWidth = GetChartOption().footer.width;
                var measureResult = footerView._measure(context,
                    new RegionSize(rect.width, rect.height));
                if (footerWidth != null)
                {
                    if (footerWidth.type == DimensionType.Keyword)
                    {
                        if (EnumHelpers._equalWithEnum<HeaderFooterWidthOptionType>(footerWidth.value,
                                HeaderFooterWidthOptionType.Auto))
                        {
                            width = measureResult.Size.width;
                        }
                    }
                    else if (footerWidth.type == DimensionType.Number)
                    {
                        width = footerWidth.value;
                    }
                    else if (footerWidth.type == DimensionType.Percent)
                    {
                        width = footerWidth.value * footerRemainder.width;
                    }
                }

                // A narrower footer is centred; a width at or above the remainder keeps the full
                // remainder width, so the footer never gets wider than the space left.
                if (width < footerRemainder.width)
                {
                    footerRemainder.Left += (footerRemainder.width - width) / 2;
                    footerRemainder.width = width;
                }

                var footerHeight = GetChartOption().footer.height;
                var footerMaxHeight = GetChartOption().footer.maxHeight;
                // maxHeight takes precedence over height and only caps the measured height;
                // Percent is taken of the padded rect height, not of the remainder, so 0.2 of 400
                // gives at most 80.
                if (footerMaxHeight != null)
                {
                    double maxHeight = double.PositiveInfinity;
                    if (footerMaxHeight.type == DimensionType.Percent)
                        maxHeight = footerMaxHeight.value * rect.height;
                    else if (footerMaxHeight.type == DimensionType.Number)
                        maxHeight = footerMaxHeight.value;

                    if (measureResult.Size.height > maxHeight)
                        measureResult.Size.height = maxHeight;
                }
                else if (footerHeight != null)
                {
                    if (footerHeight.type == DimensionType.Percent)
                        measureResult.Size.height = footerHeight.value * rect.height;
                    else if (footerHeight.type == DimensionType.Number)
                        measureResult.Size.height = footerHeight.value;
                }

                // The footer height is finally clamped to the space left below the header, and the
                // footer is anchored to the bottom edge of that space.
                if (measureResult.Size.height > remainder.height)
                    measureResult.Size.height = remainder.height;

                footerView._layout(context,
                    new Rectangle(footerRemainder.Left, remainder.bottom - measureResult.Size.height,
                        footerRemainder.width, measureResult.Size.height), tooltipper);
                remainder.height -= measureResult.Size.height;
            }

            // The analyzer assigns each plot area its rectangle within the remainder, and the loop
            // reads it back through _getRectangle, so _analyse must run first.
            var layoutCalculater =
                new PlotAreaAnalyzer(GetChartOption().plotAreaLayout);
            layoutCalculater._analyse(plotAreaViews, remainder);
            foreach (var plotAreaView in plotAreaViews)
            {
                plotAreaView._layout(context, plotAreaView._getRectangle(), tooltipper);
            }

            context.restoreTransform();

            tooltipper._footerLabels = new List<IRectangle>();
            tooltipper._headerLabels = new List<IRectangle>();
        }

        /// <summary>
        /// Header, footer and plot areas are rendered in that order, so plot areas paint last
        /// within the styled transform; the widget layer draws after the transform is restored.
        /// </summary>
        protected void RenderContent(IRenderSurface context, IRectangle rect, IRenderState tooltipper)
        {
            tooltipper._headerLabels = new List<IRectangle>();
            tooltipper._footerLabels = new List<IRectangle>();
            context.beginTransform();
            ApplyStyles(context);
            var headerView = this.headerView;
            if (headerView != null)
            {
                headerView._render(context, tooltipper);
            }

            var footerView = this.footerView;
            if (footerView != null)
            {
                footerView._render(context, tooltipper);
            }

            foreach (var plotAreaView in plotAreaViews)
            {
                plotAreaView._render(context, tooltipper);
            }

            context.restoreTransform();
            tooltipper._footerLabels = new List<IRectangle>();
            tooltipper._headerLabels = new List<IRectangle>();
            if (widgetLayer != null)
            {
                widgetLayer.render(context);
            }
        }

        protected void ApplyStyles(IRenderSurface context)
        {
            // The defaults go first, then the configured text style and style option, so
            // configured values override the defaults.
            var defaultStyle = ShapeStyleCloner._styleCloneMaker._cloneOf(_getDefaultStyle());
            StyleBuilder._applyAllStyle(context, defaultStyle);
            ChartOptionConverter._applyTextStyleOption(context, GetChartOption().textStyle);
            ChartOptionConverter._applyStyleOption(context, GetChartOption().style);
        }

        /// <summary>
        /// First shrinks by the stroke width, then subtracts padding values as raw numbers: left
        /// and right padding of 10 on a 300-wide rect gives 280 wide starting 10 further right; the
        /// result may go negative, which LayoutHeaderFooter clamps to zero.
        /// </summary>
        protected IRectangle GetInnerRect(IRectangle rect)
        {
            IRectangle paddingedRect = rect.clone();
            var strokeWidth = _getStyle().strokeWidth;
            if (strokeWidth != null && strokeWidth > 0)
            {
                paddingedRect.inflate(-(double) strokeWidth, -(double) strokeWidth);
            }

            var padding = GetPadding();
            if (padding != null)
            {
                paddingedRect = new Rectangle(paddingedRect.Left + padding.left.value,
                    paddingedRect.Top + padding.top.value,
                    paddingedRect.width - padding.left.value - padding.right.value,
                    paddingedRect.height - padding.top.value - padding.bottom.value);
            }

            return paddingedRect;
        }

        private HeaderView InitHeader(IChartConfig uvJson, ChartLayoutFactory headerCreator)
        {
            // A header view is created only for a non-empty title; otherwise headerView stays null
            // and every later step skips it.
            if (uvJson.header != null && uvJson.header.title != null && uvJson.header.title.Length > 0)
            {
                if (headerCreator == null)
                {
                    HeaderView header =
                        new TextLabelElement2(this, uvJson.header);
                    return header;
                }

                return headerCreator(this, uvJson.header);
            }

            return null;
        }

        private FooterView InitFooter(IChartConfig uvJson, ChartViewFactory footerCreator)
        {
            // Same rule as the header: no footer view unless the footer title is non-empty.
            if (uvJson.footer != null && uvJson.footer.title != null && uvJson.footer.title.Length > 0)
            {
                if (footerCreator == null)
                {
                    FooterView footer =
                        new ChartFooter(this, uvJson.footer);
                    return footer;
                }

                return footerCreator(this, uvJson.footer);
            }

            return null;
        }

        private List<IPlotView2> InitPlotArea(List<PlotAreaOption> plotAreaJsons,
            List<PlotOption2> plotOptions)
        {
            var plotAreaViews = new List<IPlotView2>();
            // Configured plot areas each receive the full list of plot options.
            if (plotAreaJsons != null && plotAreaJsons.Count > 0)
            {
                foreach (var plotAreaJson in plotAreaJsons)
                {
                    // The id is the count of views already added, so a definition that yields no
                    // view uses up no id and ids stay "0", "1" and so on.
                    var view = CreateView(CreatePlotAreaDefinition(plotAreaJson, plotOptions),
                        ObjectExtensions.toString(plotAreaViews.Count));
                    if (view != null)
                    {
                        ArrayExtensions.Push(plotAreaViews, new[] {view});
                    }
                }
            }
            else
            {
                // Fallback: one plot area per plot option in column 0, with row equal to the
                // option index, each given only its own option; three options give rows 0, 1 and
                // 2.
                for (var i = 0; i < plotOptions.Count; i++)
                {
                    var plotAreaJson = new ChartOptions(default(JsonElement?), null) {
                        column = 0,
                        row = i
                    };
                    var view = CreateView(CreatePlotAreaDefinition(plotAreaJson, new List<PlotOption2> {plotOptions[i]}),
                        ObjectExtensions.toString(plotAreaViews.Count));
                    if (view != null)
                    {
                        ArrayExtensions.Push(plotAreaViews, new[] {view});
                    }
                }
            }

            return plotAreaViews;
        }

        protected IPlotView2 CreateView(IPlotAreaDefinition2 definition, string plotAreaId)
        {
            return definition._createView(this, plotAreaId);
        }

        private IPlotAreaDefinition2 CreatePlotAreaDefinition(PlotAreaOption plotAreaJson, List<PlotOption2> plotOptions)
        {
            // The definition is built by the built-in plot-area builders from the chart's plugin
            // list and the definition's plugin collection.
            return PlotAreaPlugin._buildInPlotAreaDefinitionBuilders()._plotAreaDefinition(definition, plotAreaJson,
                plotOptions, GetChartOption().plugins, definition._pluginCollection);
        }

        public IStyle2 _getStyle()
        {
            // Layers in order: the default border style, then no fill, then style, then dvStyle,
            // each overriding the one before; after that the result is cached.
            if (style == null)
            {
                style =
                    StyleBuilder._buildStyle(null, null, null, null, null, null,
                        null);
                StyleBuilder._applyStyle(style, BorderStyles._defaultBorderStyle());

                StyleBuilder._applyFill(style, ChartColor.None());

                ChartOptionConverter._applyStyleOption(style, GetChartOption().style);
                ChartOptionConverter._applyStyleOption(style, GetChartOption().dvStyle);
            }

            return style;
        }

        public double _getLeft()
        {
            return layoutLeft;
        }

        public double _getTop()
        {
            return layoutTop;
        }

        public double _getWidth()
        {
            return layoutWidth;
        }

        public double _getHeight()
        {
            return layoutHeight;
        }

        public IDvDefinition _getDefinition()
        {
            return definition;
        }

        public void _traversePlotAreaView<TContext>(IViewVisitor<IPlotView2,
            TContext> visitor, TContext context)
            where TContext : IEventState
        {
            ViewArrayTraverser._traverseViewArray<IPlotView2,
                IPlotView2, TContext>(visitor, plotAreaViews, context);
        }

        public void _traversePlotView<TContext>(IViewVisitor<IPlotViewBase,
            TContext> visitor, TContext context)
            where TContext : IEventState
        {
            // Flattens plot area, layout views and plot views into a single visit; once the
            // context reports _cancel, the lambda returns and stops visiting that plot area's
            // remaining plot views.
            _traversePlotAreaView<TContext>(
                (
                    (plotAreaView, c) =>
                    {
                        foreach (var layoutView in plotAreaView._getLayoutViews())
                        foreach (var plotView in layoutView._findAllPlotViews())
                        {
                            if (c != null && c._cancel)
                            {
                                return;
                            }

                            visitor(plotView, c);
                        }
                    }), context);
        }

        public void _loadDataSources(IDataSourceCollection context)
        {
            foreach (var plotAreaView in plotAreaViews)
            {
                plotAreaView._loadDataSources(context);
            }
        }

        /// <summary>
        /// Gathers matching points from every plot view, plot area by plot area, in list order.
        /// </summary>
        public List<IChartPointView> _query(string expression)
        {
            var results = new List<IChartPointView>();

            foreach (var plotAreaView in plotAreaViews)
            foreach (var plotView in plotAreaView._getPlotViews())
            {
                results = ArrayExtensions.concat(results, plotView._query(expression));
            }

            return results;
        }

        public void _select(List<IChartItem> selectedPoints,
            string additionalKind = null)
        {
            // Each point is marked selected when it appears in selectedPoints and cleared
            // otherwise, and additionalKind is written to every point; only views that implement
            // IPlotAreaModel are touched.
            foreach (var plotAreaView in plotAreas)
            foreach (var plotsPane in plotAreaView.plotsPanes)
            foreach (var plot in plotsPane.plots)
            foreach (var point in plot.points)
            {
                point.selected = !(ArrayExtensions.indexOf(selectedPoints, point) < 0);
                point.additionalKind = additionalKind;
            }

            // Legend selection is updated only after every point's state has been set.
            foreach (var plotAreaView in plotAreas)
            {
                LegendTypeChecker._updateLegendItemSelectedState(plotAreaView);
            }
        }

        public void _layout(IRenderSurface context,
            IRectangle rect, IRenderState tooltipper)
        {
            // The width is recorded before the inset layout and the height, left and top after it,
            // all from the same rect argument, so they equal its values.
            _setRectangle(rect);
            layoutWidth = rect.width;
            LayoutInsetArea(context, rect, tooltipper);
            layoutHeight = rect.height;
            layoutLeft = rect.Left;
            layoutTop = rect.Top;
        }

        public IRectangle _getRectangle()
        {
            return rectangle;
        }

        public void _setRectangle(IRectangle rectangle)
        {
            this.rectangle = rectangle.clone();
        }

        public void _render(IRenderSurface context,
            IRenderState tooltipper)
        {
            var rect = _getRectangle();
            // Nothing is drawn for an empty or negative size or when hidden.
            if (rect.width <= 0 || rect.height <= 0)
            {
                return;
            }

            if (!_isVisible())
            {
                return;
            }

            // The border and content are drawn inside a group that carries this view's transform.
            context.drawGroup(null, null, _transform,
                c => { RenderBorder(c, tooltipper); });
        }

        public PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            PlotElementInfo result = null;
            var rect = _getRectangle();
            // Bounds are checked only on this view's own z level; on other levels the children are
            // still asked even when the point is outside.
            if (rect == null || _zLevel == zLevel && !rect.contains(point))
            {
                return null;
            }

            // Plot areas are tested last to first, so the one drawn on top wins; the footer and
            // then the header follow.
            foreach (var plotAreaView in ArrayExtensions.reverse(ArrayExtensions.concat(plotAreaViews)))
            {
                result = plotAreaView._hitTest(point, zLevel, predicate);
                if (result != null)
                {
                    return result;
                }
            }

            var footerView = this.footerView;
            if (footerView != null)
            {
                result = footerView._hitTest(point, zLevel, predicate);
                if (result != null)
                {
                    return result;
                }
            }

            var headerView = this.headerView;
            if (headerView != null)
            {
                result = headerView._hitTest(point, zLevel, predicate);
                if (result != null)
                {
                    return result;
                }
            }

            // With no child hit, the chart itself answers as a Control element on its own z level,
            // unless the predicate rejects it.
            if (_zLevel == zLevel)
            {
                result = new PlotElementInfo(point, this, this,
                    ElementType.Control, null);
                if (predicate != null)
                {
                    if (!predicate.predicate(result))
                    {
                        return null;
                    }
                }

                return result;
            }

            return null;
        }

        public TrackerRenderer _widgetLayer()
        {
            if (widgetLayer == null)
            {
                widgetLayer = new TrackerRenderer();
            }

            return widgetLayer;
        }

        public IMatrix _transform { get; set; }

        public bool _visible { get; set; }

        public int _zLevel { get; set; }

        public int _zIndex { get; set; }

        /// <summary>
        /// Only plot-area views are disposed here.
        /// </summary>
        public virtual void dispose()
        {
            foreach (var plotAreaView in plotAreaViews)
            {
                plotAreaView.dispose();
            }
        }

        public ElementType ElementType => ElementType.Control;
        public IElementView parent => null;
        public IChartConfig option => GetChartOption();

        public ITitle header => headerView as ITitle;
        public ITitle footer => footerView as ITitle;

        /// <summary>
        /// A new list is built on each access, leaving out views that are not IPlotAreaModel.
        /// </summary>
        public List<IPlotAreaModel> plotAreas
        {
            get
            {
                var originalList =
                    ArrayExtensions.Map<IPlotAreaModel, IPlotView2>(plotAreaViews, v => v as IPlotAreaModel);
                return ArrayExtensions.filter(originalList, plotArea => plotArea != null);
            }
        }

        /// <summary>
        /// The comparisons are exact and case-sensitive; it returns itself for the four listed
        /// names and null for any other.
        /// </summary>
        public virtual IInterfaceQuery queryInterface(string name)
        {
            if (name == "ISerializable")
            {
                return this;
            }

            if (name == "IWidgetView")
            {
                return this;
            }

            if (name == "IWidget")
            {
                return this;
            }

            if (name == "<interface name>")
            {
                return this;
            }

            return null;
        }
    }
}
