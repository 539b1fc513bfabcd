/*
 * Declares the rendering, element-tree, data-source and view contracts the chart code is built on.
 * Drawing goes either through IRenderer2, whose draw calls take optional clipping and transform,
 * or through IElement trees. Each element in such a tree keeps its own transform and clipping and
 * replays itself with draw onto an IRenderTarget. Data flows as IDataSource objects with a schema,
 * an item list and an index list; they are collected in an IDataSourceCollection and cut into
 * ISlice objects. Views share an IRenderState that is passed into drawing, layout and rendering
 * calls, and its settable properties let one call leave values for later calls that get the same
 * instance.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Every draw call ends with optional clipping and transform parameters that default to null,
    /// so they can be left out. measureString returns an ISize, so text can be sized before the x
    /// and y for drawString are chosen.
    /// </summary>
    interface IRenderer2 : IStyle2
    {
        void beginRender();
        void endRender();
        void setViewportSize(double width, double height);
        /// <summary>
        /// endGroup takes no arguments, so it cannot name the group it ends; groups opened here are
        /// told apart only by the order of the calls.
        /// </summary>
        void startGroup(string className = null, IRegion clipping = null, IMatrix transform = null);
        void endGroup();
        ISize measureString(string text);
        void drawString(string text, double x, double y, IRegion clipping = null, IMatrix transform = null);
        void drawPath(IPath path, PathFillType fillType, LineCap lineCap, LineJoin lineJoin, IRegion clipping = null, IMatrix transform = null);
        void drawRect(double left, double top, double width, double height, IRegion clipping = null, IMatrix transform = null);
        void drawLine(double x1, double y1, double x2, double y2, IRegion clipping = null, IMatrix transform = null);
        /// <summary>
        /// Points come as separate x and y lists rather than IPoint values, so the two lists must
        /// line up index by index. For example, xs [0, 10] with ys [5, 5] pair into (0, 5) and (10,
        /// 5).
        /// </summary>
        void drawLines(List<double> xs, List<double> ys, IRegion clipping = null, IMatrix transform = null);
        void drawPolygon(List<double> xs, List<double> ys, IRegion clipping = null, IMatrix transform = null);
        void drawEllipse(double centerX, double centerY, double radiusX, double radiusY, IRegion clipping = null, IMatrix transform = null);
        void drawImage(IImageInfo image, double left, double top, double width, double height, IRegion clipping = null, IMatrix transform = null);
    }
    /// <summary>
    /// Mirrors the draw calls of IRenderer2 under render names but has no measuring or begin/end
    /// calls, so it serves only as a destination for drawing; IElement.draw writes to this
    /// contract.
    /// </summary>
    interface IRenderTarget : IStyle2
    {
        void setRenderViewportSize(double width, double height);
        void startRenderGroup(string className = null, IRegion clipping = null, IMatrix transform = null);
        void endRenderGroup();
        void renderString(string text, double x, double y, IRegion clipping = null, IMatrix transform = null);
        void renderPath(IPath path, PathFillType fillType, LineCap lineCap, LineJoin lineJoin, IRegion clipping = null, IMatrix transform = null);
        void renderRect(double left, double top, double width, double height, IRegion clipping = null, IMatrix transform = null);
        void renderLine(double x1, double y1, double x2, double y2, IRegion clipping = null, IMatrix transform = null);
        void renderLines(List<double> xs, List<double> ys, IRegion clipping = null, IMatrix transform = null);
        void renderPolygon(List<double> xs, List<double> ys, IRegion clipping = null, IMatrix transform = null);
        void renderEllipse(double centerX, double centerY, double radiusX, double radiusY, IRegion clipping = null, IMatrix transform = null);
        void renderImage(IImageInfo image, double left, double top, double width, double height, IRegion clipping = null, IMatrix transform = null);
    }
    interface ITextMeasurer
    {
        /// <summary>
        /// Font size and weight are passed as strings rather than numbers, and writingMode is
        /// nullable, so a caller with no writing mode can pass null.
        /// </summary>
        ISize measureString(string text, string fontFamily, string fontSize, string fontWeight, string fontStyle, TextWritingMode? writingMode);
    }
    interface IGroupRenderer : IRenderer2, IStyle2
    {
        /// <summary>
        /// createGroup takes the same class name, clipping and transform as startGroup, plus a
        /// viewport and a size, and hands back an IRenderLayer. startReferenceGroup accepts such a
        /// layer.
        /// </summary>
        IRenderLayer createGroup(string className, IRegion clipping, IMatrix transform, IRectangle viewport, double width, double height);
        void startReferenceGroup(IRenderLayer layer);
        void endReferenceGroup();
    }
    /// <summary>
    /// Elements form a tree: parent is a container, and each container exposes its children list.
    /// Transform and clipping are kept on the element itself instead of being passed to every call.
    /// </summary>
    interface IElement
    {
        IContainerElement parent { get; }
        IMatrix transform { get; set; }
        IRegion clipping { get; set; }
        /// <summary>
        /// Drawing goes to an IRenderTarget, so an element tree can be replayed on any target that
        /// implements the render calls.
        /// </summary>
        void draw(IRenderTarget target);
    }
    interface IContainerElement : IElement
    {
        List<IElement> children { get; }
    }
    interface IClassedElement : IContainerElement, IElement
    {
        string className { get; }
    }
    /// <summary>
    /// A layer adds a style context, a viewport rectangle and a size to a classed container.
    /// offsetX and offsetY are settable, unlike width and height, so through this contract a layer
    /// can be moved but not resized.
    /// </summary>
    interface IRenderLayer : IClassedElement
    {
        IStyle2 styleContext { get; }
        IRectangle viewport { get; }
        double width { get; }
        double height { get; }
        double offsetX { get; set; }
        double offsetY { get; set; }
        void flush();
        void dirty();
    }
    interface IImageElement : IElement
    {
        IImageInfo image { get; }
        double left { get; }
        double top { get; }
        double width { get; }
        double height { get; }
        double? opacity { get; set; }
    }
    /// <summary>
    /// In this element family, geometry members are get-only while the fill, stroke and opacity
    /// members are settable and nullable. Styling can therefore be changed after an element is
    /// made, but its shape cannot be changed through these contracts.
    /// </summary>
    interface IEllipseElement : IElement
    {
        double CenterX { get; }
        double CenterY { get; }
        double RadiusX { get; }
        double RadiusY { get; }
        double? fillOpacity { get; set; }
        IColor fill { get; set; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
    }
    interface IPolylineElement : IElement
    {
        List<double> XPoints { get; }
        List<double> YPoints { get; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
    }
    interface ILineElement : IElement
    {
        double StartX { get; }
        double StartY { get; }
        double EndX { get; }
        double EndY { get; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
    }
    interface IPathElement : IElement
    {
        IPath path { get; }
        PathFillType fillType { get; }
        LineCap lineCap { get; }
        LineJoin lineJoin { get; }
        double? fillOpacity { get; set; }
        IColor fill { get; set; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
    }
    interface IPolygonElement : IElement
    {
        List<double> xs { get; }
        List<double> ys { get; }
        double? fillOpacity { get; set; }
        IColor fill { get; set; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
    }
    interface IRectElement : IElement
    {
        double left { get; }
        double top { get; }
        double width { get; }
        double height { get; }
        double? fillOpacity { get; set; }
        IColor fill { get; set; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
    }
    interface ISizedContainer : IContainerElement, IElement
    {
        double width { get; set; }
        double height { get; set; }
    }
    interface ITextElement : IElement
    {
        string Text { get; }
        double OriginX { get; }
        double OriginY { get; }
        double? textOpacity { get; set; }
        /// <summary>
        /// textFill is a string, while the shape elements use IColor for fill and stroke. fontSize
        /// and fontWeight are strings here, as in ITextMeasurer.
        /// </summary>
        string textFill { get; set; }
        string fontFamily { get; set; }
        string fontSize { get; set; }
        string fontWeight { get; set; }
        FontStyle? fontStyle { get; set; }
        bool? textOverline { get; set; }
        bool? textLineThrough { get; set; }
        bool? textUnderline { get; set; }
        TextWritingMode? textWritingMode { get; set; }
    }
    interface ITransformer : IInterfaceQuery
    {
        /// <summary>
        /// The data source collection and the data definition are received together; the plugin
        /// collection is optional and defaults to null.
        /// </summary>
        void transform(IDataSourceCollection dataSources, DataDefinition definition, PluginCollection pluginCollection = null);
    }
    interface IPointVisibilityPolicyBuilder : IInterfaceQuery
    {
        /// <summary>
        /// Builder and policy are split: the builder is called once with a plot view, and the
        /// resulting policy answers _shouldVisible one point view at a time.
        /// </summary>
        IPointVisibilityPolicy _buildPointVisibilityPolicy(IPlotViewBase plotView);
    }
    interface IPointVisibilityPolicy
    {
        bool _shouldVisible(IChartPointView pointView);
    }
    interface IHoverBehaviorPolicyBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder takes a plot definition and returns an IVisualOrderPolicy, which exposes a
        /// view comparer and a flag for whether the visual order changes.
        /// </summary>
        IVisualOrderPolicy _buildHoverBehaviorPolicy(IPlotDefinition2 plotDefinition);
    }
    interface IVisualOrderPolicy
    {
        IOrderComparer<IView> _visualViewOrderComparer { get; }
        bool _changeVisualViewOrder { get; }
    }
    interface IStyleApplier : IInterfaceQuery
    {
        /// <summary>
        /// apply receives both the axis view being styled and the full list of axis views, so the
        /// styling of one axis can take the others into account.
        /// </summary>
        void apply(IAxisView axisView, List<IAxisView> axisViews, IPluginConfig config);
    }
    interface IPlugin : IInterfaceQuery
    {
        string Name { get; }
        string Type { get; }
        double priority { get; }
    }
    interface IPluginOption
    {
        IPlugin _plugin { get; }
        bool _withoutOption { get; }
    }
    interface IViewLayoutBuilder : IInterfaceQuery
    {
        IInterfaceQuery buildViewLayout(IElementView element);
    }
    interface ISlice
    {
        IDataSource _dataSource { get; }
        /// <summary>
        /// _length is a double while _items and _indexes are lists, and _dataSource lets a slice
        /// refer to its IDataSource.
        /// </summary>
        double _length { get; }
        List<object> _items { get; }
        List<int> _indexes { get; }
    }
    interface IDataSource : IValueEquatable<IDataSource>
    {
        ISchema _schema { get; }
        List<object> _items { get; }
        List<int> _indexes { get; }
        /// <summary>
        /// start and end are both nullable and default to null, so _slice can be called with
        /// neither bound, with one, or with both.
        /// </summary>
        ISlice _slice(int? start = null, int? end = null);
        void _reIndexes(List<int> indexes);
    }
    interface IDataSourceBuilder : IInterfaceQuery
    {
        /// <summary>
        /// A data source can be built two ways: from a data column together with the plugin
        /// collection, or from an existing ISlice.
        /// </summary>
        IDataSource _buildDataSource(IDataColumn data, PluginCollection pluginCollection);
        IDataSource _buildDataSourceWithSlices(ISlice slice);
    }
    interface ISchema : IValueEquatable<ISchema>
    {
        string Name { get; }
        /// <summary>
        /// Fields are held in a dictionary keyed by string, so each name maps to at most one
        /// IFieldDefinition within a schema.
        /// </summary>
        Dictionary<string, IFieldDefinition> _fields { get; }
    }
    interface IFieldDefinition : IValueEquatable<IFieldDefinition>
    {
        /// <summary>
        /// Name and _name, and GetDataType and _type, each give the field's name and data type
        /// through two members. _dataSource is a string, so a field refers to its source by name
        /// rather than by object.
        /// </summary>
        string Name { get; }
        string _dataSource { get; }
        DataType GetDataType();
        string _name { get; }
        DataType _type();
    }
    interface IDateParser2
    {
        ScriptDate _parseDate(string text);
    }
    interface IDataSourceCollection
    {
        /// <summary>
        /// Besides the default source, sources are listed in _dataSources and looked up with
        /// _dataSource. That lookup takes a name string of the same kind
        /// IFieldDefinition._dataSource returns.
        /// </summary>
        IDataSource _defaultDataSource { get; }
        List<IDataSource> _dataSources { get; }
        IDataSource _dataSource(string name);
        void AddDataSource(IDataSource dataSource);
    }
    interface ICalculationEngineBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder is given the expression text and an IIdentityResolver. evaluate later takes
        /// an expression and a scope string and returns an untyped object, so callers must cast the
        /// result.
        /// </summary>
        ICalculationEngine buildCalculationEngine(string expression, IIdentityResolver resolver);
    }
    interface ICalculationEngine
    {
        object evaluate(string expression, string scope);
    }
    interface IDateFieldDefinition : IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        IDateParser2 _dateParser();
    }
    interface IDrawable
    {
        /// <summary>
        /// Draw takes both a surface and the render state, _contains tests a point against the
        /// drawable, and _cutOff takes no arguments.
        /// </summary>
        void Draw(IRenderSurface surface, IRenderState state);
        bool _contains(IPoint point);
        bool _cutOff();
    }
    interface IViewCollection : IInterfaceQuery
    {
        /// <summary>
        /// The collection can be changed at both ends: Push and Pop work one end, and _unshift and
        /// _shift work the other. _indexOf returns a double rather than an int, and _flush takes
        /// the same surface and state as IDrawable.Draw.
        /// </summary>
        void Push(IDrawable drawable);
        void _unshift(IDrawable drawable);
        IDrawable _shift();
        IDrawable Pop();
        void _delete(IDrawable drawable);
        double _indexOf(IDrawable drawable);
        void _flush(IRenderSurface surface, IRenderState state);
        /// <summary>
        /// _filter takes a ViewFilter, a predicate over a single IDrawable, and returns a list of
        /// drawables.
        /// </summary>
        List<IDrawable> _filter(ViewFilter filter);
    }
    internal delegate bool ViewFilter(IDrawable drawable);
    interface IScrollableView : IRectangleView, IView, IInterfaceQuery, ILayoutable
    {
        double _getScrollX();
        double _getScrollY();
        void _scrollTo(double x, double y);
    }
    interface IArcView : IView, IInterfaceQuery
    {
        IPoint _getCenter();
        void _setCenter(IPoint center);
        double _getRadius();
        /// <summary>
        /// The arc getters return plain doubles while the setters accept nullable ones, so a null
        /// passed to a setter cannot come back as null from the matching getter.
        /// </summary>
        void _setRadius(double? radius);
        double _getInnerRadius();
        void _setInnerRadius(double? innerRadius);
        double _getStartAngle();
        void _setStartAngle(double? startAngle);
        double _getSweep();
        void _setSweep(double? sweep);
    }
    interface IStyleHolder
    {
        IStyle2 _getStyle();
    }
    interface IRectangularBounds : IStyleHolder
    {
        /// <summary>
        /// Bounds are given here as left, top, width and height, while IBounds below uses right and
        /// bottom edges instead of sizes.
        /// </summary>
        double _getLeft();
        double _getTop();
        double _getWidth();
        double _getHeight();
    }
    interface IBoundingBox
    {
        IRectangle _getBoundingRectangle();
    }
    interface IBounds
    {
        double _getLeft();
        double _getTop();
        double _getRight();
        double _getBottom();
    }
    interface IIdentifiable : IView, IInterfaceQuery
    {
        string GetId();
    }
    interface IMarkerView : IRectangleView, IView, IInterfaceQuery
    {
        string _getDefaultShape();
        ISymbolDefinition _symbolDefinition();
        ISymbol _symbol();
    }
    interface IHoverable : IView, IInterfaceQuery
    {
        bool _isHover();
        void _updateHover(bool hover);
    }
    interface ITextView : IRectangleView, IView, IInterfaceQuery, IHoverable, IMeasurable, ILayoutable, IRectangularBounds, IStyleHolder
    {
        string Text { get; }
        /// <summary>
        /// _externalStyle is settable, unlike the text itself. _getMeasureInfo returns
        /// IMeasureInfo, the same type IMeasurable._measure returns, but it takes no surface or
        /// available size.
        /// </summary>
        IStyle2 _externalStyle { get; set; }
        IMeasureInfo _getMeasureInfo();
    }
    interface IAdornedView : ISelectable, IView, IInterfaceQuery
    {
        /// <summary>
        /// Adorner locations are a List&lt;IPoint&gt;, the same type IAdornerRenderer.render takes
        /// as its locations. IAdornerBuilder produces such a list for a given view type.
        /// </summary>
        List<IPoint> _getAdornerLocations();
    }
    interface IAdornerBuilder<TView> where TView : IView
    {
        List<IPoint> _buildAdornerLocations(TView view);
    }
    interface ISelectable : IView, IInterfaceQuery
    {
        bool _isSelected();
        void _updateSelected(bool selected);
    }
    /// <summary>
    /// The visitor receives each view along with a context object of a type the caller chooses; the
    /// traverse methods constrain that type to IEventState.
    /// </summary>
    internal delegate void IViewVisitor<TView, TContext>(TView view, TContext context);
    /// <summary>
    /// The same render state is handed to Draw, _flush, _layout, _render and coordinate-system
    /// layout. Every property here is settable, so one stage can leave rectangles, label lists,
    /// sizes and flags for later stages that receive the same instance. _pushContext and
    /// _popContext move IInterfaceQuery contexts in and out.
    /// </summary>
    interface IRenderState : IInterfaceQuery
    {
        void _pushContext(IInterfaceQuery context);
        IInterfaceQuery _popContext();
        List<RotatedShape> _labels { get; set; }
        IRectangle _dataLabelClipRectangle { get; set; }
        bool _renderLabel { get; set; }
        List<RotatedShape> _axisLabels { get; set; }
        List<IRectangle> _legendsLabels { get; set; }
        List<IRectangle> _headerLabels { get; set; }
        List<IRectangle> _footerLabels { get; set; }
        IRectangle _innerPlotAreaRect { get; set; }
        IRectangle _plotsMarginRectangle { get; set; }
        IRectangle _textAnnotationSymbolRect { get; set; }
        ISize _originalLegendSize { get; set; }
        List<RotatedShape> _tmpAxisLabels { get; set; }
        ISize _legendSymbolSize { get; set; }
        IRectangle _lineCartesianCoordinateSystemContent { get; set; }
        bool _checkOverlap { get; set; }
        IRectangle _otherSideRect { get; set; }
        bool _hovered { get; set; }
        bool _altStyle { get; set; }
        bool _fTextOverlay { get; set; }
        double? _radialAngle { get; set; }
        double _scrollableViewZIndex { get; set; }
        bool _ignoreWrap { get; set; }
        bool _ignored { get; set; }
        ISelectionStyleOption apiSelectedStyle { get; set; }
        bool hasSelectionInPlotArea { get; set; }
        bool selected { get; set; }
        int _currentZLevel { get; set; }
        List<int> _zLevels { get; set; }
        IStyle2 _interactionStyle { get; set; }
        IMargins _strokeWidth  { get; set; }
        bool _isLowerSame { get; set; }
    }
    interface ILayoutable : IView, IInterfaceQuery
    {
        /// <summary>
        /// _layout has the same surface, rectangle and state parameters as IPlotView._layout and
        /// IPointLabelView._layout, so views share one rectangle-based layout call.
        /// </summary>
        void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);
    }
    interface IAnimatable : IView, IInterfaceQuery
    {
        bool _animationVisible { get; set; }
    }
    interface ILabelView : IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding
    {
        /// <summary>
        /// _layoutLabel takes no rectangle, unlike ILayoutable._layout. _rectangleShape returns a
        /// RotatedShape, the element type of the label lists in IRenderState.
        /// </summary>
        void _layoutLabel(IRenderSurface surface, IRenderState state);
        RotatedShape _rectangleShape();
    }
    interface IShapeView : IView, IInterfaceQuery
    {
        /// <summary>
        /// _translate takes an x and a y offset, the same signature as IZoomView._translate.
        /// </summary>
        void _translate(double offsetX, double offsetY);
        IShape _shape();
    }
    interface IOverlappable : IShapeView, IView, IInterfaceQuery
    {
        /// <summary>
        /// Overlap is exposed as a settable flag, so a caller can mark a view as overlapping and
        /// read that mark back.
        /// </summary>
        bool _getOverlap();
        void _setOverlap(bool overlap);
    }
}
