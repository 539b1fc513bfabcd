/*
 * Lays out, renders and hit-tests one chart plot area made of layout plot views framed by optional
 * back and front legend layers. After construction, _loadDataSources loads data into the plot
 * views, generates their overlays and only then builds the legend layers, so legends exist only
 * after data loading. During layout each legend layer returns the space it leaves free, and the
 * plot views are laid out in the intersection of those spaces. Rendering draws back legends, then
 * plot views, then front legends, and hit testing walks that order backwards so the element drawn
 * last is found first. Temporary label lists and rectangles on the shared render state are reset
 * before and after each pass.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotAreaView : ViewBase <IChartView, IPlotAreaDefinition2>, IPlotView2, IPlotAreaContainer, IRectangleView, IView, IInterfaceQuery, ILayoutable, IIdentifiable, IDisposableView,
       IRectangularBounds, IStyleHolder, IMarkerView, IRelatedViewQuery<ITrackerContainer>, IElementView, IChartBinding, ITooltipProvider, IPlotAreaModel, IShapeContainer
    {
        private readonly string _paneName;

        private string _cachedId;

        /// <summary>
        /// Null until BuildLegendLayers runs, and stays null if the legend layer definition has no
        /// back builder; every use checks for null.
        /// </summary>
        private ILegendLayerView _backLegendLayer;

        /// <summary>
        /// Same rule as the back layer: set only by BuildLegendLayers when a front builder exists,
        /// otherwise null.
        /// </summary>
        private ILegendLayerView _frontLegendLayer;

        /// <summary>
        /// Backing field for _isDataDirty, which decides whether _layout reruns data layout first;
        /// the constructor sets it to false.
        /// </summary>
        private bool _dataDirty;

        private IColorIterator _colorIteratorField;

        public bool _isDataDirty { get {
            return _dataDirty;
        }
         set {
            _dataDirty = value;
        }
        }

        public PlotAreaView(IChartView a, IPlotAreaDefinition2 b, string c) : base(a, b)
        {
            _paneName = c;
            // The color iterator is built once here from the definition's palette provider and its
            // setter is private, so it never changes afterwards.
            _colorIterator = new ColorIteratorImpl(b._getPaletteColorProvider());
            _isDataDirty = false;
        }

        protected string BuildId()
        {
            string a = _paneName;
            return PolygonHelper.SerializeValue("Pane plot area of '"+a);
        }

        protected override PaddingOption3 GetPadding()
        {
            return _definition._plotAreaOption.padding;
        }

        /// <summary>
        /// Returns true as soon as any layout view reports a selection; RenderContent stores this
        /// on the render state for the plot views it draws.
        /// </summary>
        protected bool HasSelection()
        {
            foreach (IPlotView a in _getLayoutViews()) {
                if (a._hasSelection()) {
                    return true;
                }
            }
            return false;
        }

        protected override string GetViewName()
        {
            return "";
        }

        /// <summary>
        /// Data layout runs before geometric layout only while the dirty flag is set, so positions
        /// are computed from current data.
        /// </summary>
        public override void _layout(IRenderSurface a, IRectangle b, IRenderState c)
        {
            if (_isDataDirty) {
                _layoutData();
            }
            base._layout(a, b, c);
        }

        protected override void LayoutPlotArea(IRenderSurface a, IRectangle b, IRenderState c)
        {
            a.beginTransform();
            c._innerPlotAreaRect = null;
            c._labels = new List<RotatedShape>();
            c._legendsLabels = new List<IRectangle>();
            c._axisLabels = new List<RotatedShape>();
            // The bounds are cloned so that clamping negative sizes to zero does not change the
            // rectangle the caller passed in.
            b = b.clone();
            if (b.width<0) {
                b.width = 0;
            }
            if (b.height<0) {
                b.height = 0;
            }
            ApplyPlotAreaStyle(a);
            // Margin values are fractions of the plot area size. For width 200, left 0.1 and right
            // 0.05, Left moves by 20 and width shrinks by 30 to 170; top and bottom work the same
            // way with the height.
            Margin d = _definition._plotAreaOption.plotsMargin;
            c._plotsMarginRectangle = null;
            if (d != null) {
                IRectangle h = b.clone();
                double i = h.width;
                double j = h.height;
                h.Top+= d.top*j;
                h.Left+= d.left*i;
                h.height-= d.top*j+d.bottom*j;
                h.width-= d.left*i+d.right*i;
                c._plotsMarginRectangle = h;
            }
            // Each legend layer lays out against the full bounds and returns the area it leaves
            // free; with no layer the full bounds are used, so the intersection below stays
            // correct when one or both layers are missing.
            IRectangle e = b;
            if (_backLegendLayer!=null) {
                e = _backLegendLayer._layout(a, b, c);
            }
            IRectangle f = b;
            if (_frontLegendLayer!=null) {
                f = _frontLegendLayer._layout(a, b, c);
            }
            IRectangle[] r = {e, f};
            IRectangle g = RectangleUtil._intersectionOfRectangle(r);
            // The intersection is clamped to non-negative size so the plot views never get a
            // negative rectangle.
            if (g.width<0) {
                g.width = 0;
            }
            if (g.height<0) {
                g.height = 0;
            }
            // The inner rectangle and margin rectangle exist on the render state only while the
            // plot views are laid out, and are cleared right after so later views do not see stale
            // values.
            c._innerPlotAreaRect = g.clone();
            foreach (IPlotView view in _getLayoutViews()) {
                view._layout(a, g, c);
            }
            c._innerPlotAreaRect = null;
            c._plotsMarginRectangle = null;
            a.restoreTransform();
            // Fresh label lists are left behind so labels collected in this pass do not carry into
            // the next one.
            c._labels = new List<RotatedShape>();
            c._legendsLabels = new List<IRectangle>();
            c._axisLabels = new List<RotatedShape>();
        }

        protected override void RenderSelection(IRenderSurface a, IRenderState b)
        {
            IRectangle c = _getRectangle();
            IStyle2 e = _getStyle();
            double? f = e.strokeWidth;
            if (!ColorUtilities._isTransparent(e.Fill) || (f!=null && f>0)) {
                c = RectangleUtil._inflateRectangle(c, -f.Value, -f.Value);
            }
            // The clip region comes from the view rectangle; at the current z-level the content is
            // drawn in a group clipped to that region, otherwise it is drawn directly without the
            // clip.
            IRegion g = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(c.Left, c.Top, c.width, c.height);
            if (_zLevel==b._currentZLevel) {
                a.drawGroup(null, g, null, (h) => {
                    RenderContent(h, _contentRectangle, b);
                });
            } else {
                RenderContent(a, _contentRectangle, b);
            }
        }

        protected override void RenderContent(IRenderSurface a, IRectangle b, IRenderState c)
        {
            c.hasSelectionInPlotArea = HasSelection();
            c._labels = new List<RotatedShape>();
            c._legendsLabels = new List<IRectangle>();
            c._axisLabels = new List<RotatedShape>();
            // Draw order is back legends, plot views, front legends, so front legends appear over
            // the plots; _hitTest relies on the reverse of this order.
            a.beginTransform();
            ApplyPlotAreaStyle(a);
            if (_backLegendLayer!=null) {
                _backLegendLayer._render(a, c);
            }
            foreach (IPlotView view in _getLayoutViews()) {
                view._render(a, c);
            }
            if (_frontLegendLayer!=null) {
                _frontLegendLayer._render(a, c);
            }
            a.restoreTransform();
            // The selection flag and label lists are reset after drawing so they do not affect
            // other views that share the render state.
            c.hasSelectionInPlotArea = false;
            c._labels = new List<RotatedShape>();
            c._legendsLabels = new List<IRectangle>();
            c._axisLabels = new List<RotatedShape>();
        }

        protected void ApplyPlotAreaStyle(IRenderSurface a)
        {
            // The plot area's style and text style are applied to the surface in both layout and
            // render so measurements and drawing use the same settings.
            ChartOptionConverter._applyStyleOption(a, _definition._plotAreaOption.style);
            ChartOptionConverter._applyTextStyleOption(a, _definition._plotAreaOption.textStyle);
        }

        /// <summary>
        /// Returns the first category tick of the axis that contains the point, or null when the
        /// axis is null or no tick contains it.
        /// </summary>
        private IElementView FindCategoryValueView(IAxisView a, IPoint b)
        {
            if (a!=null) {
                foreach (IAxisTick c in a._categoryValueViews()) {
                    if (c.contains(b)) {
                        return c;
                    }
                }
            }
            return null;
        }

        private void GenerateOverlays()
        {
            foreach (IPlotViewBase a in _getPlotViews()) {
                a._generateOverlays();
            }
        }

        /// <summary>
        /// The legend layer definition comes from the plot area plugins and plugin collection; one
        /// set of legend views is built and passed to both the back and front layer builders.
        /// </summary>
        private void BuildLegendLayers()
        {
            List<IPluginConfig> a = _definition._plotAreaOption.plugins;
            PluginCollection b = _definition._pluginCollection;
            ILegendLayerDefinition c = LegendLayerDefinitionRegistry._buildInLegendLayerDefinitionBuilders()._legendLayerDefinition(a, b);
            List<ILegendView> d = new LegendViewBuilder(c._getLegendViewBuilder())._buildLegendViews(this);
            if (c._backLegendLayerViewBuilder!=null) {
                _backLegendLayer = c._backLegendLayerViewBuilder._buildLegendLayerView(this, d);
            }
            if (c._frontLegendLayerViewBuilder!=null) {
                _frontLegendLayer = c._frontLegendLayerViewBuilder._buildLegendLayerView(this, d);
            }
        }

        /// <summary>
        /// The style is built once and cached: a default with no fill and the default border, then
        /// the chart-wide style, the plot area style and the plot-area-specific style, each applied
        /// in turn on top of the previous one.
        /// </summary>
        public override IStyle2 _getStyle()
        {
            if (_style==null) {
                _style = StyleBuilder._buildStyle(default(double?), null, null, null, null, null, default(bool?));
                StyleBuilder._applyFill(_style, ChartColor.None());
                StyleBuilder._applyStyle(_style, BorderStyles._defaultBorderStyle());
                ChartOptionConverter._applyStyleOption(_style, _definition._getDvConfigOption().style);
                ChartOptionConverter._applyStyleOption(_style, _definition._plotAreaOption.style);
                ChartOptionConverter._applyStyleOption(_style, _definition._plotAreaOption.plotAreaStyle);
            }
            return _style;
        }

        public IColorIterator _colorIterator { get {
            return _colorIteratorField;
        }
         private set {
            _colorIteratorField = value;
        }
        }

        public IPlotAreaDefinition2 _getDefinition()
        {
            return _definition;
        }

        public IChartView GetDvView()
        {
            return Owner;
        }

        /// <summary>
        /// Flattens every plot view found under each layout view into one new list, in layout view
        /// order.
        /// </summary>
        public List<IPlotViewBase> _getPlotViews()
        {
            List<IPlotViewBase> a = new List<IPlotViewBase>();
            foreach (IPlotView b in _getLayoutViews()) {
                ArrayExtensions.Push(a, ArrayExtensions.toArray(b._findAllPlotViews()));
            }
            return a;
        }

        /// <summary>
        /// Back layer legends come before front layer legends; the list is empty when no layer has
        /// been built yet.
        /// </summary>
        public List<ILegendView> _getLegendViews()
        {
            List<ILegendView> a = new List<ILegendView>();
            if (_backLegendLayer!=null) {
                ArrayExtensions.Push(a, ArrayExtensions.toArray(_backLegendLayer._getLegendViews()));
            }
            if (_frontLegendLayer!=null) {
                ArrayExtensions.Push(a, ArrayExtensions.toArray(_frontLegendLayer._getLegendViews()));
            }
            return a;
        }

        /// <summary>
        /// Order matters: overlays are generated and legend layers built only after every plot view
        /// that can host data sources has loaded them.
        /// </summary>
        public void _loadDataSources(IDataSourceCollection a)
        {
            foreach (IPlotView b in _getLayoutViews()) {
                if (b is IDataSourceLoaderHost) {
                    (b as IDataSourceLoaderHost)._loadDataSources(a);
                }
            }
            GenerateOverlays();
            BuildLegendLayers();
        }

        /// <summary>
        /// Each layout view recomputes its data layout first, and legends are refreshed afterwards
        /// so they reflect the updated plots.
        /// </summary>
        public override void _layoutData()
        {
            foreach (IPlotView a in _getLayoutViews()) {
                a._layoutData();
            }
            RefreshLegends();
        }

        private void RefreshLegends()
        {
            _getLegendViews().ForEach((ILegendView a) => {
                a._refresh();
            }
            );
        }

        public override IPlotView2 _getPlotAreaView()
        {
            return this;
        }

        /// <summary>
        /// The id is built on first request and cached, so later calls return the same string.
        /// </summary>
        public override string GetId()
        {
            if (_cachedId==null) {
                _cachedId = BuildId();
            }
            return _cachedId;
        }

        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            PlotElementInfo d = null;
            IRectangle e = _getRectangle();
            // With no rectangle, or when the point lies outside it at the requested z-level, the
            // test is left to the base class.
            if (e==null|| (_zLevel==b&& !e.contains(a))) {
                return base._hitTest(a, b, c);
            }
            if (_frontLegendLayer!=null) {
                d = _frontLegendLayer._hitTest(a, b, c);
                if (d!=null) {
                    return d;
                }
            }
            // Layout views are tested last-to-first, matching their draw order in reverse, so the
            // topmost plot view wins.
            foreach (IPlotView f in ArrayExtensions.reverse(ArrayExtensions.slice(_getLayoutViews()))) {
                d = (f!=null) ? f._hitTest(a, b, c) : null;
                if (d!=null) {
                    return d;
                }
            }
            if (_backLegendLayer!=null) {
                d = _backLegendLayer._hitTest(a, b, c);
                if (d!=null) {
                    return d;
                }
            }
            // A point not claimed by a legend or plot view hits the plot area itself, but only at
            // its own z-level and only if the predicate, when given, accepts it.
            if (_zLevel==b) {
                d = new PlotElementInfo(a, this, this, ElementType.plotArea, null);
                if (c!=null && !c.predicate(d)) {
                    return null;
                }
                return d;
            }
            return base._hitTest(a, b, c);
        }

        public override void dispose()
        {
            // The base view is disposed first, then whichever legend layers were built.
            base.dispose();
            if (_backLegendLayer!=null) {
                _backLegendLayer.dispose();
            }
            if (_frontLegendLayer!=null) {
                _frontLegendLayer.dispose();
            }
        }

        public ElementType ElementType { get {
            return ElementType.plotArea;
        }
        }

        public IElementView parent { get {
            return Owner;
        }
        }

        public int row { get {
            // An unset row or column option falls back to 0.
            int? a = _definition._plotAreaOption.row;
            return (a!=null) ? a.Value : 0;
        }
        }

        public int column { get {
            int? a = _definition._plotAreaOption.column;
            return (a!=null) ? a.Value : 0;
        }
        }

        /// <summary>
        /// Wraps each non-null legend view as legend info, keeping back-before-front order.
        /// </summary>
        public List<ILegendInfo> legends { get {
            List<ILegendInfo> a = new List<ILegendInfo>();
            foreach (ILegendView b in _getLegendViews()) {
                if (b!=null) {
                    ArrayExtensions.Push(a, new ILegendInfo[]{b});
                }
            }
            return a;
        }
        }

        /// <summary>
        /// Collects the plots pane views of every layout view into one new list.
        /// </summary>
        public List<IPlotsPaneModel> plotsPanes { get {
            List<IPlotsPaneModel> a = new List<IPlotsPaneModel>();
            foreach (IPlotView b in _getLayoutViews()) {
                ArrayExtensions.Push(a, ArrayExtensions.toArray(b._plotsPaneViews()));
            }
            return a;
        }
        }

        public List<IShape> shapes { get {
            IRectangle b = _getRectangle();
            List<IShape> a = new List<IShape>();
            // The plot area is exposed as a single unrotated shape centered on its rectangle; a
            // rectangle at Left 10, Top 20, width 100, height 50 gives a shape centered at (60,
            // 45) with that width and height.
            ArrayExtensions.Push(a, new IShape[]{new RotatedShape(b.center.X, b.center.Y, b.width, b.height, 0)});
            return a;
        }
        }

        public override IInterfaceQuery queryInterface(string a)
        {
            // For each of these interface names the view returns itself; any other name goes to
            // the base class.
            if (a=="IChartFullDataViewModel"||a=="IChartFullAgentViewModel"||a=="czc"||a=="IChartPaneSelectionModel"||a=="IChartRectangle"||a=="IPlotAreaRelationQueryTaget") {
            } else {
                return base.queryInterface(a);
            }
            return this;
        }

        /// <summary>
        /// Searches panes and plots in order; for a plot answering the queried interface it takes
        /// the first series and, if that series is Cartesian, looks for an x-axis category tick
        /// containing the point. The first match is returned, or null when none is found.
        /// </summary>
        public ITrackerContainer _queryRelatedViewModel(double a, double b)
        {
            ITrackerContainer c = null;
            IPoint d = new Point2D(a, b);
            foreach (IPlotsPaneModel e in plotsPanes) {
                foreach (IPlotModel f in e.plots) {
                    if (f.queryInterface("IChartFullDataAgent")!=null) {
                        IAxesSeries g = ArrayExtensions.Get((f as ISeriesContainer).seriesList, 0);
                        if (g is ICartesianSeriesView) {
                            c = FindCategoryValueView((g as ICartesianSeriesView)._getCartesianGroupView()._xAxisView(), d) as ITrackerContainer;
                            if (c!=null) {
                                return c;
                            }
                        }
                    }
                }
            }
            return c;
        }

        /// <summary>
        /// Works like _queryRelatedViewModel but filters plots by a different interface name and
        /// returns the matching x-axis tick as a tooltip content host.
        /// </summary>
        public ITooltipContentHost queryRelatedTooltipViewModel(double a, double b)
        {
            ITooltipContentHost c = null;
            IPoint d = new Point2D(a, b);
            foreach (IPlotsPaneModel e in plotsPanes) {
                foreach (IPlotModel f in e.plots) {
                    if (f.queryInterface("sccp")!=null) {
                        IAxesSeries g = ArrayExtensions.Get((f as ISeriesContainer).seriesList, 0);
                        if (g is ICartesianSeriesView) {
                            c = FindCategoryValueView((g as ICartesianSeriesView)._getCartesianGroupView()._xAxisView(), d) as ITooltipContentHost;
                            if (c!=null) {
                                return c;
                            }
                        }
                    }
                }
            }
            return c;
        }
    }
}
