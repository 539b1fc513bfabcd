/*
 * Declares the internal contracts of a chart engine: point and series views, axes and their label
 * layout, colours, matrices, paths, regions, and stock, hierarchical and sunburst plots. Most view
 * contracts share one measure-and-layout shape, in which methods take an IRenderSurface, an ISize
 * or IRectangle, and an IRenderState. Layout code writes computed values back to views through
 * paired _getX/_setX methods or settable properties. Each policy interface has a matching builder
 * that extends IInterfaceQuery. Most builders take the view the policy serves, and several also
 * take plugin configuration. The geometric primitives (IPoint, IRectangle, ISize, IPath, IRegion,
 * IColor) are value-equatable, and several are cloneable, so views can compare and copy them
 * without sharing references.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Contract for a single drawn data point. It joins hover, selection, legend styling, animation
    /// and binding roles with the point's own coordinates, styles, data label and tooltip. The
    /// filter flag, float flag, scale and external style are read-write, so plot and legend code
    /// can set them from outside the point.
    /// </summary>
    internal interface IChartPointView : IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding
    {
        IPlotViewBase _getPlotView();
        /// <summary>
        /// Unlike the series, axis and label view layouts, this overload takes no IRectangle. Any
        /// bounds the point needs must therefore come from its own state or from the plot view it
        /// can reach.
        /// </summary>
        void _layout(IRenderSurface a, IRenderState b);
        /// <summary>
        /// The settable legend flag and the _isFiltered query are separate members, so an
        /// implementation may combine the legend flag with other conditions when it answers
        /// _isFiltered.
        /// </summary>
        bool _legendFiltered {get; set; }
        bool _isFiltered();
        ILabelBase _getTextOption();
        bool _floated { get; set; }
        double _scale { get; set; }
        /// <summary>
        /// X and Y positions are lists, not single numbers, so one point can carry several
        /// coordinates on each axis. The getter and setter pairs exchange whole lists.
        /// </summary>
        List<double> _getXs();
        void _setXs(List<double> a);
        List<double> _getYs();
        void _setYs(List<double> a);
        /// <summary>
        /// A style set from outside the point. It sits apart from the marker styles returned by
        /// _internalStyle and its selected and unselected variants, and from the IStyle2 that
        /// _calculateStyle derives for a given render state.
        /// </summary>
        IStyle2 _externalStyle { get; set; }
        /// <summary>
        /// Takes another point view, so an identity can be carried over from one point instance to
        /// another.
        /// </summary>
        void cloneId(IChartPointView a);
        IKeyedValueAccessor _modelProxy();
        AttachmentAgentManager _getAttachmentAgentManager();
        ITextHolder _dataLabel();
        /// <summary>
        /// The label view parameter is optional and defaults to null, so the member can be called
        /// with or without a view to supply.
        /// </summary>
        ILabelView _dataLabelView(ILabelView a = default(ILabelView));
        IShape _backgroundShape();
        IMarkerStyle _internalStyle();
        IMarkerStyle _internalSelectedStyle();
        IMarkerStyle _internalUnselectedStyle();
        /// <summary>
        /// The tooltip comes in two forms: structured TooltipContent here, and an HTML string built
        /// from a TooltipOption by _createTooltipHtmlContent.
        /// </summary>
        TooltipContent _tooltipContent();
        string _createTooltipHtmlContent(TooltipOption a);
        /// <summary>
        /// Takes two coordinates and returns a tooltip host, so tooltip lookup can start from a
        /// position rather than from a known point.
        /// </summary>
        ITooltipContentHost queryRelatedTooltipViewModel(double a, double b);
        /// <summary>
        /// Hit test against a single position. IRectangle declares a matching contains member.
        /// </summary>
        bool contains(IPoint a);
        /// <summary>
        /// Aggregated values keyed by string. The key type is fixed by the dictionary, so lookups
        /// are by name rather than by field definition.
        /// </summary>
        Dictionary<string, AggregateValue> Items { get; }
        IMarkerStyle style { get; }
        ISelectionStyleOption selectedStyle { get; }
        ISelectionStyleOption unselectedStyle { get; }
        ILabelBase Text { get; }
        TooltipOption tooltip { get; }
        string additionalKind { get; set; }

        // Internal declarations
        IDataLabelContent _pointLayoutListView();
        /// <summary>
        /// The visual shape of the point. _backgroundShape returns a separate IShape.
        /// </summary>
        IShape _shape();
        /// <summary>
        /// Builds a label view from DataLabelOptions2. Compare _dataLabelView, which takes an
        /// existing ILabelView instead of options.
        /// </summary>
        ILabelView _createDataLabelView(DataLabelOptions2 a);
        double _getStyleSymbolSize();
        string _getStyleSymbolShape();
        IColorOption _getStyleBackgroundColor();
        /// <summary>
        /// Background colour and stroke width are each exposed three times, once for the normal
        /// style, once for the selected style and once for the unselected style. Stroke width comes
        /// back as IMargins rather than as one number.
        /// </summary>
        IColorOption _getSelectedStyleBackgroundColor();
        IColorOption _getUnselectedStyleBackgroundColor();
        IMargins _getStyleStrokeWidth();
        IMargins _getSelectedStyleStrokeWidth();
        IMargins _getUnselectedStyleStrokeWidth();
        IColor _getPointColor();
        List<string> _toLines(string a);
        string ToHtml(string a);
        /// <summary>
        /// Takes the render state, so the computed style can differ between render passes, for
        /// example by hover or selection state held there.
        /// </summary>
        IStyle2 _calculateStyle(IRenderState a);
        bool _isEmptyModel();
        /// <summary>
        /// The aggregate is nullable, so a caller can ask for a field's value without naming an
        /// aggregation.
        /// </summary>
        AggregateValue _getAggregateValue(IFieldDefinition a, Aggregate? b);
        ISlice _dataSlices { get; }
        /// <summary>
        /// The data index is typed as double, not int, in line with the double-based positions used
        /// across these contracts.
        /// </summary>
        double _dataIndex { get; }
    }

    /// <summary>
    /// Minimal view of a point's look: a read-only marker style plus a colour that can be read or
    /// replaced.
    /// </summary>
    internal interface IStyledPoint
    {
        IMarkerStyle style { get;}
        IColor color { get; set;}
    }

    /// <summary>
    /// Series-level view with a rectangle, a series style and a settable colour. It reaches its
    /// points through _traversePointView. Unlike IChartPointView, it carries no coordinate lists or
    /// data labels.
    /// </summary>
    internal interface ISeriesPointView : IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
        IRectangle _rectangle();
        IPlotViewBase _getPlotView();
        SeriesStyle _getSeriesStyle();
        IColor color { get; set; }
        bool _legendFiltered { get; set; }
        bool _isFiltered();
        IPointKeyProvider _getDetailValue();
        /// <summary>
        /// Visitor traversal over point views. The context type must implement IEventState, and the
        /// same context object is handed over with the visitor, so every visited point sees shared
        /// state.
        /// </summary>
        void _traversePointView<TContext>(IViewVisitor<IChartPointView, TContext> a, TContext b) where TContext : IEventState;
        /// <summary>
        /// Series layout receives an explicit rectangle, whereas point layout in IChartPointView
        /// does not.
        /// </summary>
        void _layout(IRenderSurface a, IRectangle b, IRenderState c);
    }

    /// <summary>
    /// Pairs a Name and a Type as read-only strings.
    /// </summary>
    internal interface INamedTypedItem
    {
        //<Internal>
        string Name { get; }
        string Type { get; }
        //</Internal>
    }

    internal interface ITextBuilder : IInterfaceQuery
    {
        /// <summary>
        /// Takes no arguments and returns an IFilterable.
        /// </summary>
        IFilterable build();
    }

    internal interface IPathBuilder : IInterfaceQuery
    {
        /// <summary>
        /// Takes no arguments and returns an IFormatter.
        /// </summary>
        IFormatter build();
    }

    internal interface ITextStylePolicy
    {
        /// <summary>
        /// Combines two IStyle2 values into one style for text. The argument order is part of the
        /// contract, because an implementation may let one style take precedence over the other.
        /// </summary>
        IStyle2 _buildTextStyle(IStyle2 a, IStyle2 b);
    }

    internal interface IDataLabelStylePolicyBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder receives the label view, so the policy it returns can depend on the label it
        /// will style.
        /// </summary>
        ITextStylePolicy _buildDataLabelTextStylePolicy(ILabelView a);
    }

    /// <summary>
    /// A field definition that can also return another field through originalField and produce a
    /// list of doubles from two doubles through toSteps. It is value-equatable against any
    /// IFieldDefinition.
    /// </summary>
    internal interface IOriginalFieldSteps : IFieldDefinition, IValueEquatable<IFieldDefinition>
    {
        IFieldDefinition originalField();
        List<double> toSteps(double a, double b);
    }

    /// <summary>
    /// Generic two-argument predicate over two values of the same type.
    /// </summary>
    internal delegate bool PointPredicate<T0>(T0 a, T0 b);
    /// <summary>
    /// Line element with settable start and end points, a bounding rectangle, and a width read and
    /// written through a getter and setter pair.
    /// </summary>
    internal interface ILinePointView : IView, IInterfaceQuery
    {
        IRectangle _rectangle();
        IPoint _startPoint { get; set; }
        IPoint _endPoint { get; set; }
        double _getWidth();
        void _setWidth(double a);
    }

    internal interface IGridLineView : IView, IInterfaceQuery
    {
        /// <summary>
        /// The tick value that this grid line belongs to.
        /// </summary>
        double Tick { get; }
        /// <summary>
        /// Takes a list of doubles and returns nothing, so any change it makes happens inside the
        /// view.
        /// </summary>
        void _unvisualizeGridline(List<double> a);
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
    /// <summary>
    /// Axis data model built from dimensions. Flat and hierarchical dimensions are applied through
    /// separate members. An overlay domain is set and read apart from the main domain. Positions
    /// map back to values through _getDimensionValue and _getLabelKeys.
    /// </summary>
    internal interface IDimensionAxis
    {
        void _reset();
        GrapeCity.DataVisualization.Options.ValueScaleType _getValueScaleType();
        void _applyDimension(IDimension a);
        void _applyHierarchicalDimension(IDimension a);
        IDimension[] _getDimensions();
        IScaleRange _getDomain();
        void _applyOverlayDomain(IScaleRange a);
        IScaleRange _getOverlayDomain();
        AggregateValue _getTokenValue(string a, List<AggregateValue> b);
        AggregateValue _getDimensionValue(double a);
        /// <summary>
        /// Get a value array from the axis datamodel which corresponds to the category value at the given position.
        /// </summary>
        /// <param name="a">The position where the value is located.</param>
        List<AggregateValue> _getLabelKeys(double a);
        /// <summary>
        /// Takes the same List&lt;AggregateValue&gt; shape that _getLabelKeys returns, so the two
        /// calls chain: position to keys, then keys to a format string.
        /// </summary>
        string _getLabelFormat(List<AggregateValue> a);
    }

    /// <summary>
    /// An axis label that is also a tree node. It carries its own key list, and its parent is
    /// assigned through _setParent rather than a settable property.
    /// </summary>
    internal interface IHierarchyNode : IAxisLabelView, IShapeView, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IHoverableModel, IElementView, IChartBinding, ITreeNode<IHierarchyNode>
    {
        System.Collections.Generic.List<AggregateValue> Keys { get; }

        // Internal definitions
        void _setParent(IHierarchyNode a);
    }

    /// <summary>
    /// Axis label view. The text angle, text location and rotated rectangle are each read and
    /// written through paired methods, so layout can store what it computed on the label.
    /// </summary>
    internal interface IAxisLabelView : IShapeView, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IHoverableModel, IElementView, IChartBinding
    {
        IAxisView _getAxisView();
        AggregateValue _value { get; }
        string label { get; }
        /// <summary>
        /// The angle is nullable, so a label can exist without any angle assigned.
        /// </summary>
        double? _getTextAngle();
        void _setTextAngle(double? a);
        IPoint _getTextLocation();
        void _setTextLocation(IPoint a);
        RotatedShape _getRotatedRectangle();
        void _setRotatedRectangle(RotatedShape a);
        ITextView _textView();
        IMeasureInfo _measure(IRenderSurface a, ISize b);
        void _layout(IRenderSurface a, IRectangle b, IRenderState c);
        /// <summary>
        /// Takes the layout policy together with the surface and the available size, so a wrap
        /// decision can depend on both the policy and the measured space.
        /// </summary>
        bool _canLabelWrap(ILabelLayoutPolicy a, IRenderSurface b, ISize c);
        /// <summary>
        /// The automatic overflow is nullable while _textOverflow is not, so callers always get a
        /// concrete overflow from _textOverflow even when no automatic value was set.
        /// </summary>
        TextOverflow? _getAutoOverflow();
        void _setAutoOverflow(TextOverflow? a);
        TextOverflow _textOverflow();
    }

    /// <summary>
    /// Scale state of an axis. Maximum, minimum and units are read-only and nullable, while range,
    /// range padding and domain padding are lists with their own setters. The scale object itself
    /// is settable.
    /// </summary>
    internal interface IAxisScaleModel
    {
        IAxisScale2 _scale { get; set; }
        double? _maximum { get; }
        double? _minimum { get; }
        double? _majorUnit { get; }
        double? _minorUnit { get; }
        /// <summary>
        /// Both the input and the result are nullable, so a missing value can pass through without
        /// a separate check.
        /// </summary>
        double? _value(double? a);
        double? _getActualValue(double a);
        double? _getBaseValue();
        List<double> _getRange();
        void _setRange(List<double> a);
        /// <summary>
        /// Sets the range through a member separate from _setRange, so an implementation can update
        /// the range along a different path.
        /// </summary>
        void _internalSetRange(List<double> a);
        List<double> _getRangePadding();
        void _setRangePadding(List<double> a);
        List<double> _getDomainPadding();
        void _setDomainPadding(List<double> a);
        bool _getReversed();
        void _setReversed(bool a);
        double? _getTickNumber();
        void _setTickNumber(double? a);
        List<double> _ticks();
        /// <summary>
        /// Takes the axis and a list of nullable doubles, so some entries of the domain adjustment
        /// may be absent.
        /// </summary>
        void _adjustScaleDomain(IAxis2 a, List<double?> b);
        /// <summary>
        /// Lets a caller ask whether a scale is present before using the settable _scale.
        /// </summary>
        bool _hasScale();
        /// <summary>
        /// Returns tick models, while _ticks returns plain doubles.
        /// </summary>
        List<ITickValue> _majorTickValueModels();
    }

    internal interface ITickRotateLine : IView, IInterfaceQuery
    {
        double Tick { get; }
        /// <summary>
        /// The rotated label that goes with this tick.
        /// </summary>
        AxisLabelView2 _rotateLine { get; }
    }

    /// <summary>
    /// Axis title view with its own measure and layout. It reports both a plain rectangle and a
    /// RotatedShape, so a rotated title keeps both its bounds and its rotated outline.
    /// </summary>
    internal interface IAxisTitleView : IView, IInterfaceQuery, IShapeView, IHoverable, IElementView, IChartBinding
    {
        IRectangle _rectangle();
        void _layout(IRenderSurface a, IRectangle b, IRenderState c);
        IMeasureInfo _measure(IRenderSurface a, ISize b);
        RotatedShape _rotatedRectangle();
    }

    /// <summary>
    /// View for one axis option. It exposes the ILabelOption it draws and follows the same
    /// measure-then-layout signatures as the title view.
    /// </summary>
    internal interface IAxisOptionView : IShapeView, IView, IInterfaceQuery
    {
        ILabelOption _getOption();
        RotatedShape _getRotatedRectangle();
        IMeasureInfo _measure(IRenderSurface a, ISize b);
        void _layout(IRenderSurface a, IRectangle b, IRenderState c);
    }

    /// <summary>
    /// Central axis contract. It links an axis definition and a coordinate system view to a
    /// settable scale model. It exposes the title, grid line, label and category views, and it
    /// forwards the dimension and overlay-domain calls also found on IDimensionAxis.
    /// </summary>
    internal interface IAxisView : IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
    {
        IAxisDefinition _getDefinition();
        ICoordinateSystemView _getCoordinateSystemView();
        /// <summary>
        /// Returns an IAxisSizeView rather than a plain IMeasureInfo, so callers get the lines,
        /// labels, label and title sizes separately.
        /// </summary>
        IAxisSizeView _measure(IRenderSurface a, ISize b);
        IAxisScaleModel _scaleModel { get; set; }
        /// <summary>
        /// Nullable, settable automatic angle and overflow. They match the nullable results of
        /// ILabelLayoutPolicy._autoChangeAngle's input and of _autoOverflow.
        /// </summary>
        double? _autoAngle { get; set; }
        TextOverflow? _autoOverflow { get; set; }
        IRectangle _rectangle();
        /// <summary>
        /// Takes an axis and another axis view, so this axis's origin can be placed relative to a
        /// second axis.
        /// </summary>
        void _adjustOrigin(IAxis2 a, IAxisView b);
        void _applyDimension(IDimension a);
        void _applyHierarchicalDimension(IDimension a);
        void _resetAxisDataModel();
        List<IDimension> _getDimensions();
        AggregateValue _getTokenValue(string a, List<AggregateValue> b);
        void _applyOverlayDomain(IScaleRange a);
        IScaleRange _getOverlayDomain();
        ValueScaleType _getScaleType();
        IAxisScale2 _createAxisScale();
        bool _getExpand();
        void _setExpand(bool a);
        IAxisTitleView _titleView();
        List<IGridLineView> _majorGridLineViews();
        List<IGridLineView> _minorGridLineViews();
        List<IAxisLabelView> _labelViews();
        List<IAxisTick> _categoryValueViews();
        void _layout(IRenderSurface a, IRectangle b, IRenderState c);
        /// <summary>
        /// The bool argument selects between two sets of layout shapes. _getLayoutLabelShapes
        /// returns the label shapes alone.
        /// </summary>
        List<RotatedShape> _getLayoutShapes(bool a);
        List<RotatedShape> _getLayoutLabelShapes();
        string _title();
        /// <summary>
        /// Direction is a nullable bool with getter and setter, so "not decided" is a third state
        /// beside forward and backward.
        /// </summary>
        bool? _getIsForwardDirection();
        void _setIsForwardDirection(bool? a);
        bool _isMirror();
        /// <summary>
        /// Origin as a nullable double, so an axis can report that it has no origin.
        /// </summary>
        double? _getAcutalOrigin();
        IRectangle _getLabelViewRectangle(IAxisLabelView a);
        // Internal declarations
        AxisPosition _position();
        /// <summary>
        /// Label position is nullable while _position is not, so the labels may have no position of
        /// their own apart from the axis.
        /// </summary>
        AxisPosition? _labels();
        double? _getCorrectAngle();        
        List<TickLabelView> _majorTickLabelViews();
        string _getLabelFormat(AggregateValue a, List<AggregateValue> b);
    }

    /// <summary>
    /// Size breakdown returned by IAxisView._measure. _lablesSize and _labelSize are two distinct
    /// read-only members, and every part is an ISize alongside what IMeasureInfo declares.
    /// </summary>
    internal interface IAxisSizeView : IMeasureInfo
    {
        ISize _size { get; }

        ISize _linesSize { get; }

        ISize _lablesSize { get; }

        ISize _labelSize { get; }

        ISize _titleSize { get; }
    }

    /// <summary>
    /// Radial axis that can be linked to another axis view through _setOtherAxisView.
    /// </summary>
    internal interface IRadialAxisView : IRadialAxisLayout, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
    {
        //<Internal>
        void _setOtherAxisView(IAxisView a);
        /// <summary>
        /// Takes an axis view and returns a list of doubles.
        /// </summary>
        List<double> __angles(IAxisView a);
        //</Internal>
    }

    /// <summary>
    /// Settable geometry of a circular axis: centre, inner and outer radius, sweep, axis size and
    /// label height. The start angle is kept through a degree getter and setter and is also exposed
    /// by _startAngle. The origin angle and radius are nullable, so either can be left unset.
    /// </summary>
    internal interface IRadialAxisLayout : IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
    {
        double _axisLabelHeight { get; set; }
        double _axisSize { get; set; }
        double CenterX { get; set; }
        double CenterY { get; set; }
        double _innerRadius { get; set; }
        double _radius { get; set; }
        double _sweep { get; set; }
        double _getStartAngleDegree();
        void _setStartAngleDegree(double a);
        double _startAngle();
        double? _getOriginAngle();
        void _setOriginAngle(double? a);
        double? _getOriginRadius();
        void _setOriginRadius(double? a);
        double _getRadiusOffset();
        void _setRadiusOffset(double a);
        double _getAxisLineWidth();
        ISize _measureMaxLabelSize(IRenderSurface a);
        /// <summary>
        /// Takes a bool, a double and a size and returns a double.
        /// </summary>
        double _getAnnoNumber(bool a, double b, ISize c);
    }

    internal interface ILabelExpandPolicy : IInterfaceQuery
    {
        /// <summary>
        /// Returns a rectangle computed from an IAxisLabelMeasure, the axis contract that carries
        /// suggested and forced label sizes.
        /// </summary>
        IRectangle _expand(IAxisLabelMeasure a);
    }

    internal interface ILabelExpandPolicyBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder receives the axis and its plugin configurations, so the expand policy can
        /// vary per axis and per configuration.
        /// </summary>
        ILabelExpandPolicy _buildAxisLabelExpandPolicy(IAxisView a, List<IPluginConfig> b);
    }

    /// <summary>
    /// Label layout rules for an axis: wrapping, automatic angle and overflow, layout count, and
    /// the separators allowed for word wrap.
    /// </summary>
    internal interface ILabelLayoutPolicy : IInterfaceQuery
    {
        /// <summary>
        /// Takes the text, a number and the surface, so a wrap decision can measure the text on the
        /// real surface.
        /// </summary>
        bool _canWordWrap(string a, double b, IRenderSurface c);
        /// <summary>
        /// The input is nullable but the result is not, so an implementation must supply an angle
        /// even when none is passed in.
        /// </summary>
        double _autoChangeAngle(double? a);
        double _layoutCount();
        TextOverflow? _autoOverflow(double? a);
        List<string> _wordWrapSeparators();
    }

    internal interface ILabelLayoutPolicyBuilder : IInterfaceQuery
    {
        ILabelLayoutPolicy _buildAxisLabelLayoutPolicy(IAxisView a, List<IPluginConfig> b);
    }

    internal interface IGridLineDisplayPolicy
    {
        /// <summary>
        /// Decides from the axis position and the render state whether grid lines show.
        /// </summary>
        bool _shouldDisplay(AxisPosition a, IRenderState b);
    }

    internal interface IGridLineDisplayPolicyBuilder : IInterfaceQuery
    {
        IGridLineDisplayPolicy _buildGridLineDisplayPolicy();
    }

    internal interface IRotateLineProvider : IView, IInterfaceQuery
    {
        /// <summary>
        /// Returns the rotated label line. ITickRotateLine exposes the same AxisLabelView2 type as
        /// a property.
        /// </summary>
        AxisLabelView2 _getRotateLine();
    }

    /// <summary>
    /// Axis contract used while measuring labels. Suggested widths and heights are plain doubles,
    /// while forced and forced-maximum sizes are nullable, so an implementation can return null
    /// where no forced value applies.
    /// </summary>
    internal interface IAxisLabelMeasure : IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
    {
        double _getSuggestHeight(double a);
        double? _getForceMaxHeight(double a);
        double? _getForceHeight(double a);
        double _getSuggestWidth(double a);
        double? _getForceMaxWidth(double a);
        double? _getForceWidth(double a);
        double _getTitleHeight(IRenderSurface a, ISize b = default(ISize));
        ISize _measureLabelSize(IRenderSurface a, ISize b, TickLabelView c);
        ISize _measureMaxLabelSize(IRenderSurface a, ISize b);
        Position getViewPosition();
        Position getLabelPosition();
        bool _isLabelViewsOverlapped();
        double _getLayoutCount();
        double _autoChangeAngle();
        TextOverflow? _autoChangeOverflow();
        double? _getAxisLinePosition(IRenderSurface a);
        /// <summary>
        /// The margin setters accept null but the getters return plain doubles, so an
        /// implementation must produce a value even after null was set.
        /// </summary>
        double _getLeftMargin();
        void _setLeftMargin(double? a);
        double _getRightMargin();
        void _setRightMargin(double? a);
        double _getTopMargin();
        void _setTopMargin(double? a);
        double _getBottomMargin();
        void _setBottomMargin(double? a);
        IRectangle _plotRect();
        /// <summary>
        /// Reports whether the axis has a second side. _getLayoutLineShapes supplies its line
        /// outlines.
        /// </summary>
        bool _hasOtherSide();
        List<RotatedShape> _getLayoutLineShapes();
    }

    internal interface IAxisLabelClippingView : TickLabelView, IAxisLabelView, IShapeView, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IHoverableModel, IElementView, IChartBinding, ITickValue
    {
        /// <summary>
        /// Lets a tick label view take a clipping region after it is created.
        /// </summary>
        void _setClipping(IRegion a);
    }

    /// <summary>
    /// Four label steps that share one argument set: the axis, the tick label views, the label
    /// layout policy and the surface. Measuring takes an available ISize, while layout takes a
    /// final IRectangle and a render state.
    /// </summary>
    internal interface ITickLabelLayoutPolicy
    {
        ISize _calculateMaxLabelSize(IAxisView a, List<TickLabelView> b, ILabelLayoutPolicy c, IRenderSurface d, ISize e);
        ISize _calculateLabelSize(IAxisView a, TickLabelView b, ILabelLayoutPolicy c, IRenderSurface d, ISize e);
        ISize _measure(IAxisView a, List<TickLabelView> b, ILabelLayoutPolicy c, IRenderSurface d, ISize e);
        void _layout(IAxisView a, List<TickLabelView> b, ILabelLayoutPolicy c, IRenderSurface d, IRectangle e, IRenderState f);
    }

    internal interface ITickLabelLayoutPolicyBuilder : IInterfaceQuery
    {
        /// <summary>
        /// Unlike the other axis policy builders, this one takes a single IPluginConfig rather than
        /// a list.
        /// </summary>
        ITickLabelLayoutPolicy _buildTickLabelLayoutPolicy(IAxisView a, IPluginConfig b);
    }

    /// <summary>
    /// Tree keyed by a double with a key list per insertion. It offers post-order and depth-first
    /// traversal, both driven by the same indexed callback type.
    /// </summary>
    internal interface ISortedTree
    {
        void _insert(double a, List<AggregateValue> b);
        void _traversePostOrder(IndexedAction2<ISortedTreeNode> a);
        void _traverseDFS(IndexedAction2<ISortedTreeNode> a);
    }

    /// <summary>
    /// Tree node that carries keys and an AxisMinMax range. Its parent is assigned only through
    /// _setParent.
    /// </summary>
    internal interface ISortedTreeNode : ITreeNode<ISortedTreeNode>
    {
        List<AggregateValue> Keys { get; }
        AxisMinMax _range { get; }
        // Internal definitions
        void _setParent(ISortedTreeNode a);
    }
    internal interface IReferenceGroupView : IInterfaceQuery
    {
        /// <summary>
        /// The render layer that holds this group's drawn elements.
        /// </summary>
        IRenderLayer referenceGroupElement { get; }

        // Internal declarations
        void flush();
    }

    /// <summary>
    /// Four settable edge offsets. Left and Top are capitalised while right and bottom are
    /// lower-case, and all four are required.
    /// </summary>
    internal interface IEdgeBox
    {
        double Left { get; set; }
        double Top { get; set; }
        double right { get; set; }
        double bottom { get; set; }
    }

    internal interface IInjectable : IInterfaceQuery
    {
        /// <summary>
        /// Injects behaviour into a reference line view with a list of plugin configurations.
        /// </summary>
        void inject(IReferenceLineView a, List<IPluginConfig> b);
    }

    /// <summary>
    /// Represents a text on the drawing surface.
    /// </summary>
    internal interface ITextValue
    {
        /// <summary>
        /// Settable text. _clone returns a new ITextValue, so a copy can be changed without
        /// touching the source.
        /// </summary>
        string Text { get; set; }

        ITextValue _clone();
    }

    internal interface INumericTextValue : ITextValue
    {
        /// <summary>
        /// A nullable number next to the inherited Text. _format returns a string and
        /// _stringFormatting returns the IFormatter involved.
        /// </summary>
        double? number { get; set; }

        string _format();

        IFormatter _stringFormatting();
    }

    internal interface IDataLabelContent : IPlotAreaContainer, IRectangleView, IView, IInterfaceQuery, ILayoutable, IIdentifiable, IDisposableView
    {
        /// <summary>
        /// Lays out the data labels held in this content container.
        /// </summary>
        void _layoutData();
    }

    /// <summary>
    /// One stop of a gradient: a colour string and a numeric stop position, both settable.
    /// </summary>
    internal interface IColorStop : IValueEquatable<IColorStop>
    {
        string color { get;set; }
        double Stop { get;set; }
    }

    /// <summary>
    /// Single colour given as a read-only string.
    /// </summary>
    internal interface ISolidColor : IColor, IValueEquatable<IColor>
    {
        string color { get;}
    }

    /// <summary>
    /// Linear gradient with two endpoints, units, a list of colour stops and a degree value. The
    /// interface itself sets no rule linking the degree to the endpoints.
    /// </summary>
    internal interface ILinearGradient : IColor, IValueEquatable<IColor>
    {
        GradientUnits gradientUnits { get; }
        double X1 { get; }
        double Y1 { get; }
        double X2 { get; }
        double Y2 { get; }
        List<IColorStop> colorStops { get; }
        double degree { get; }
    }

    internal interface IPatternItem : IValueEquatable<IPatternItem>
    {
        /// <summary>
        /// One element of a pattern: a style plus string content, both settable.
        /// </summary>
        IStyle2 style { get; set; }
        string content { get; set; }
    }

    internal interface IPatternColor : IColor, IValueEquatable<IColor>
    {
        /// <summary>
        /// Pattern fill built from a background colour and a list of pattern items.
        /// </summary>
        IColor backgroundColor { get; }
        List<IPatternItem> pattern { get; }
    }

    internal interface IRadialGradient : IColor, IValueEquatable<IColor>
    {
        /// <summary>
        /// Radial gradient with a centre and radius plus a separate focus point and focus radius,
        /// sharing the colour-stop list shape of ILinearGradient.
        /// </summary>
        IPoint center { get; }
        double radius { get; }
        IPoint focus { get; }
        double focusRadius { get; }
        List<IColorStop> colorStops { get; }
    }

    internal interface IColor : IValueEquatable<IColor>
    {
        /// <summary>
        /// The type tag lets code branch between the solid, gradient and pattern colour interfaces
        /// that extend IColor.
        /// </summary>
        ColorType ColorType { get; }
    }

    internal interface IImageInfo
    {
        /// <summary>
        /// Image source string with nullable width and height, so an image can be described before
        /// its size is known.
        /// </summary>
        string Source { get; }
        double? width { get; }
        double? height { get; }
    }

    internal interface IImageInfoBuilder
    {
        /// <summary>
        /// Takes a string and an IWaitable, so building the info can involve waiting.
        /// </summary>
        IImageInfo buildImageInfo(string a, IWaitable b);
    }

    /// <summary>
    /// 2D transform matrix. invert returns an IMatrix, while the other operations return void, so
    /// those act on the matrix itself.
    /// </summary>
    internal interface IMatrix : ICloneable<IMatrix>
    {
        List<double> values { get; }
        void reset();
        IMatrix invert();
        void transform(IMatrix a);
        /// <summary>
        /// The second component of translate and scale is optional and nullable.
        /// </summary>
        void translate(double a, double? b = null);
        /// <summary>
        /// The rotation centre is an optional point.
        /// </summary>
        void rotate(double a, IPoint b = null);
        void scale(double a, double? b = null);
        void Skew(double a, double b);
        void skewX(double a);
        void skewY(double a);
        void shear(double a, double b);
        /// <summary>
        /// Transforms a coordinate pair. The optional third argument is an IPoint.
        /// </summary>
        IPoint transformPoint(double a, double b, IPoint c = null);
    }

    internal interface IPoint : ICloneable<IPoint>, IValueEquatable<IPoint>
    {
        /// <summary>
        /// Both the X/Y and the x/y pairs belong to the contract, so every implementer must supply
        /// all four.
        /// </summary>
        double X { get; set; }
        double Y { get; set; }
        double x { get; set; }
        double y { get; set; }
    }

    /// <summary>
    /// Represents a rectangular area.
    /// </summary>
    internal interface IRectangle : ICloneable<IRectangle>, IValueEquatable<IRectangle>
    {
        /// <summary>
        /// Left/Top and left/top are separate members, as are size and Size. right and bottom are
        /// read-only, so a rectangle moves or resizes through its position and size members or
        /// through offset and inflate.
        /// </summary>
        double Left { get; set; }
        double Top { get; set; }
        double left { get; set; }
        double top { get; set; }
        ISize size { get; }
        double width { get; set; }
        double height { get; set; }
        double right { get; }
        double bottom { get; }
        IPoint location { get; }
        IPoint center { get; }
        ISize Size { get; }
        bool contains(IPoint a);
        /// <summary>
        /// Overlap test between two rectangles, alongside point containment in contains.
        /// </summary>
        bool intersectsWith(IRectangle a);
        void inflate(double a, double b);
        void offset(double a, double b);
    }

    internal interface ISize : ICloneable<ISize>, IValueEquatable<ISize>
    {
        /// <summary>
        /// Width and height, both settable. The interface is cloneable so a size can be copied
        /// before it is changed.
        /// </summary>
        double width { get; set; }
        double height { get; set; }
    }

    /// <summary>
    /// Drawing style in which every member is nullable or a string, so any property can be left
    /// unset. ITextStylePolicy combines two such styles.
    /// </summary>
    internal interface IStyle2
    {
        double? fillOpacity { get; set; }
        IColor Fill { get; set; }
        double? strokeOpacity { get; set; }
        IColor stroke { get; set; }
        double? strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        bool? scalingStroke { get; set; }
        string fontSize { get; set; }
        string fontFamily { get; set; }
        string fontWeight { get; set; }
        FontStyle? fontStyle { get; set; }
        double? textOpacity { get; set; }
        string textFill { get; set; }
        bool? textOverline { get; set; }
        bool? textLineThrough { get; set; }
        bool? textUnderline { get; set; }
        TextWritingMode? textWritingMode { get; set; }
    }

    internal interface IHslColor : IAlphaColor
    {
        /// <summary>
        /// Hue, saturation and lightness are read-only. Only the inherited alpha can be changed.
        /// </summary>
        double Hue { get; }
        double _saturation { get; }
        double _lightness { get; }
    }

    internal interface IAlphaColor
    {
        /// <summary>
        /// Alpha is the one settable channel shared by the HSL and RGB colour forms.
        /// </summary>
        double _alpha { get; set; }

        /// <summary>
        /// Convert the color to a CSS representation.
        /// </summary>
        /// <returns>A CSS representation of the color.</returns>
        string _toCss();
    }

    internal interface IRgbColor : IAlphaColor
    {
        /// <summary>
        /// Red, green and blue are read-only channels. Only alpha, inherited from IAlphaColor, is
        /// writable.
        /// </summary>
        double Red { get; }
        double _green { get; }
        double Blue { get; }
    }

    internal interface IPathBoundsBuilder
    {
        /// <summary>
        /// Calculate a minimum bounding rectangle of the path.
        /// </summary>
        /// <param name="a">A path that needs to calculate its minimum bounding rectangle.</param>
        /// <returns>The minimum bounding rectangle.</returns>
        IRectangle _buildPathBoundRectangle(IPath a);

        /// <summary>
        /// Calculate a minimum bounding rectangle of the path by a matrix.
        /// </summary>
        /// <param name="a">A path that needs to calculate its minimum bounding rectangle.</param>
        /// <param name="b">A list of matrix.</param>
        /// <returns>The minimum bounding rectangle.</returns>
        IRectangle _buildPathBoundRectangleByMatrix(IPath a, List<IMatrix> b);
    }

    internal interface IPathFactory
    {
        /// <summary>
        /// Build a path from a path description expression.
        /// </summary>
        /// <param name="a">A path description expression.</param>
        /// <returns>A path.</returns>
        IPath _buildPathFromExpression(string a);

        /// <summary>
        /// Build a path from a list of path commands.
        /// </summary>
        /// <param name="a">A list of path commands.</param>
        /// <returns>A path.</returns>
        IPath _buildPath(List<IPathCommand> a = null);

        /// <summary>
        /// Build a rectangle by the specified vertices.
        /// </summary>
        /// <param name="a">The start vertex.</param>
        /// <param name="b">The top-right vertex.</param>
        /// <param name="c">The end vertex.</param>
        /// <param name="d">The bottom-left vertex.</param>
        /// <returns>A path.</returns>
        IPath _buildRectangle(IPoint a, IPoint b, IPoint c, IPoint d);

        /// <summary>
        /// Build a ellipse.
        /// </summary>
        /// <param name="a">X offset of the center.</param>
        /// <param name="b">Y offset of the center.</param>
        /// <param name="c">X radius.</param>
        /// <param name="d">Y radius.</param>
        /// <param name="e">Start angle with radian.</param>
        /// <returns>A path.</returns>
        IPath _buildArc(double a, double b, double c, double d, double e);

        /// <summary>
        /// Build a donut segment.
        /// </summary>
        /// <param name="a">X offset of the center.</param>
        /// <param name="b">Y offset of the center.</param>
        /// <param name="c">The inner radius.</param>
        /// <param name="d"> The outer radius.</param>
        /// <param name="e">The start angle with radian.</param>
        /// <param name="f">The sweep angle with radian.</param>
        /// <returns>A path.</returns>
        IPath _buildDonutSegment(double a, double b, double c, double d, double e, double f);
    }

    internal interface IPathCommandBuilder
    {
        /// <summary>
        /// One method per path command kind, plus a parser from a string. The smooth curve variants
        /// take the previous IPathCommand, which a smooth curve needs in order to reflect the prior
        /// control point.
        /// </summary>
        List<IPathCommand> _buildPathCommands(string a);
        IMoveCommand _buildMoveToPathCommand(double a, double b, bool c = false, double d = 0d, double e = 0d);
        ILineCommand _buildLineToPathCommand(double a, double b, bool c = false, double d = 0d, double e = 0d);
        ILineCommand _buildHorizontalLineToPathCommand(double a, double b, bool c = false, double d = 0d);
        ILineCommand _buildVerticalLineToPathCommand(double a, double b, bool c = false, double d = 0d);
        ICurveCommand _buildCurveToPathCommand(double a, double b, double c, double d, double e, double f, bool g = false, double h = 0, double i = 0);
        ICurveCommand _buildSmoothCurveToPathCommand(double a, double b, double c, double d, IPathCommand e, double f, double g, bool h = false);
        IQuadraticCommand _buildQuadraticCurveToPathCommand(double a, double b, double c, double d, bool e = false, double f = 0, double g = 0);
        IQuadraticCommand _buildSmoothQuadraticCurveToPathCommand(double a, double b, IPathCommand c, double d, double e, bool f = false);
        /// <summary>
        /// The two int arguments line up with largeArcFlag and sweepFlag on IArcToCommand.
        /// </summary>
        IArcToCommand _buildSvgArcToPathCommand(double a, double b, double c, int d, int e, double f, double g, bool h = false, double i = 0, double j = 0);
        /// <summary>
        /// The trailing int lines up with the int counterclockwise member on IArcCommand.
        /// </summary>
        IArcCommand _buildCanvasArcToPathCommand(double a, double b, double c, double d, double e, double f, double g, int h);
        ClosePathCommand _buildClosePathCommand();
    }


    /// <summary>
    /// This object represents path commands of a path.
    /// </summary>
    internal interface IPathCommand : ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// The command kind tag, used to tell apart the command interfaces that follow.
        /// </summary>
        PathCommandType CommandType { get; }
    }

    internal interface IEllipticalCommand : IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Radii and rotation shared by both arc command forms.
        /// </summary>
        double RadiusX { get; }
        double RadiusY { get; }
        double rotation { get; }
    }

    internal interface IArcCommand : IEllipticalCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Arc given by a centre, a start angle and a sweep angle. IArcToCommand instead gives an
        /// arc by an end point and two flags.
        /// </summary>
        double CenterX { get; }
        double CenterY { get; }
        double startAngle { get; }
        double sweepAngle { get; }
        int counterclockwise { get; }
    }

    internal interface IArcToCommand : IEllipticalCommand, IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Arc given by an end point and two int flags, with radii and rotation inherited.
        /// </summary>
        int largeArcFlag { get; }
        int sweepFlag { get; }
        double X { get; }
        double Y { get; }
    }

    internal interface ICurveCommand : IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Cubic curve with two control points and an end point.
        /// </summary>
        double ControlPoint1X { get; }
        double ControlPoint1Y { get; }
        double ControlPoint2X { get; }
        double ControlPoint2Y { get; }
        double X { get; }
        double Y { get; }
    }

    internal interface ILineCommand : IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Line to an end point.
        /// </summary>
        double X { get; }
        double Y { get; }
    }

    internal interface IMoveCommand : IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Move to a point.
        /// </summary>
        double X { get; }
        double Y { get; }
    }

    internal interface IQuadraticCommand : IPathCommand, ICloneable<IPathCommand>, IValueEquatable<IPathCommand>
    {
        /// <summary>
        /// Quadratic curve with one control point and an end point.
        /// </summary>
        double ControlPointX { get; }
        double ControlPointY { get; }
        double X { get; }
        double Y { get; }
    }

    internal interface IPath : IValueEquatable<IPath>
    {
        /// <summary>
        /// A path exposes both a string expression and a parsed command list.
        /// </summary>
        string expression { get; }
        List<IPathCommand> commands { get; }
    }

    //PathCommand structures

    internal delegate IPath PathFactoryDelegate();

    internal interface IPathExpression : IPath, IValueEquatable<IPath>
    {
        /// <summary>
        /// Adds a read-only expression string to the inherited IPath members.
        /// </summary>
        string _expression { get;}
    }

    /// <summary>
    /// This factory builds different types of regions.
    /// <para>Regions is used in clipping and hit testing.</para>
    /// </summary>
    internal interface IRegionBuilder
    {
        /// <summary>
        /// Build a rectangular region.
        /// </summary>
        /// <param name="a">Left offset.</param>
        /// <param name="b">Top offset.</param>
        /// <param name="c">Width.</param>
        /// <param name="d">Height.</param>
        /// <returns>A Rectangle region instance.</returns>
        IRegion buildRectangleRegion(double? a, double? b, double? c, double? d);

        /// <summary>
        /// Build a path region instance.
        /// </summary>
        /// <param name="a">The related path.</param>
        /// <returns>A path region instance.</returns>
        IRegion buildPathRegion(IPath a);

        /// <summary>
        /// Build a ellipse region instance.
        /// </summary>
        /// <param name="a">X offset of the center.</param>
        /// <param name="b">Y offset of the center.</param>
        /// <param name="c">X offset of the radius.</param>
        /// <param name="d">Y offset of the radius.</param>
        /// <returns>A ellipse region instance.</returns>
        IRegion buildEllipseRegion(double? a, double? b, double? c, double? d);

        /// <summary>
        /// Build a polygon region instance.
        /// </summary>
        /// <param name="a">The points of the polygon.</param>
        /// <returns>A polygon region instance.</returns>
        IRegion buildPolygonRegion(List<IPoint> a);

        /// <summary>
        /// Build a intersection region instance.
        /// </summary>
        /// <param name="a">The regions of the intersection.</param>
        /// <returns>A intersection region instance.</returns>
        IRegion buildIntersectionRegion(List<IRegion> a);

        /// <summary>
        /// Build a union region instance.
        /// </summary>
        /// <param name="a">The regions of the union.</param>
        /// <returns>A union region instance.</returns>
        IRegion buildUnionRegion(List<IRegion> a);
    }

    /// <summary>
    /// This object represents a region.
    /// <para>Regions is used in clipping and hit testing.</para>
    /// </summary>
    internal interface IRegion : IValueEquatable<IRegion>
    {
        /// <summary>
        /// Tag that tells apart the region interfaces that follow.
        /// </summary>
        RegionType RegionType { get; }
    }

    internal interface IEllipseRegion : IRegion, IValueEquatable<IRegion>
    {
        /// <summary>
        /// Ellipse region given by a centre and two radii.
        /// </summary>
        double CenterX { get; }
        double CenterY { get; }
        double RadiusX { get; }
        double RadiusY { get; }
    }

    internal interface ICompositeRegion : IRegion, IValueEquatable<IRegion>
    {
        /// <summary>
        /// Region made of a list of other regions. IUnionRegion declares the same list shape.
        /// </summary>
        List<IRegion> regions { get; }
    }

    internal interface IPathRegion : IRegion, IValueEquatable<IRegion>
    {
        /// <summary>
        /// Region bounded by a path.
        /// </summary>
        IPath Path { get; }
    }

    internal interface IPolygonRegion : IRegion, IValueEquatable<IRegion>
    {
        /// <summary>
        /// Region bounded by a list of points.
        /// </summary>
        List<IPoint> points { get; }
    }

    internal interface IRectRegion : IRegion, IValueEquatable<IRegion>
    {
        /// <summary>
        /// Rectangle region with read-only offset and size. IRegionBuilder builds it from nullable
        /// numbers.
        /// </summary>
        double Left { get; }
        double Top { get; }
        double width { get; }
        double height { get; }
    }

    internal interface IUnionRegion : IRegion, IValueEquatable<IRegion>
    {
        /// <summary>
        /// Union of the regions in the list.
        /// </summary>
        List<IRegion> regions { get; }
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
    /// <summary>
    /// Define the data value of the stock chart value data point.
    /// </summary>
    internal interface IStockValuePoint : ICartesianPointDataModel, IDataPoint, IDataItemsHost, IInterfaceQuery
    {
        /// <summary>
        /// Each price appears twice: as an AggregateValue property and as a nullable double getter,
        /// so callers can use either the raw aggregate or a plain number.
        /// </summary>
        AggregateValue High { get; }
        double? _getHigh();

        AggregateValue Low { get; }

        double? _getLow();

        AggregateValue Open { get; }

        double? _getOpen();

        AggregateValue close { get; }

        double? _getClose();
    }

    internal interface IStockFieldDefinitions : IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        /// <summary>
        /// Four separate number field definitions, one each for high, low, open and close.
        /// </summary>
        INumberDataFieldDefinition _highFieldDefinition { get; }
        INumberDataFieldDefinition _lowFieldDefinition { get; }
        INumberDataFieldDefinition _openFieldDefinition { get; }
        INumberDataFieldDefinition _closeFieldDefinition { get; }
    }

    /// <summary>
    /// Define the transaction data field for point.
    /// </summary>
    internal interface ITransactionFieldDefinition : IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
    {
        /// <summary>
        /// Single number field definition for the transaction value.
        /// </summary>
        INumberDataFieldDefinition _transactionDataFieldDefinition { get; }
    }

    /// <summary>
    /// Represents the data model of Stock value point.
    /// </summary>
    internal interface IStockValue : IStringFormatter, IInterfaceQuery
    {
        /// <summary>
        /// Value of the data piece.
        /// </summary>
        IStockValue value { get; }

        /// <summary>
        /// Gets the high data value.
        /// </summary>
        double? High { get; }

        /// <summary>
        /// Gets the low data value.
        /// </summary>
        double? Low { get; }

        /// <summary>
        /// Gets the open data value.
        /// </summary>
        double? Open { get; }

        /// <summary>
        /// Gets the close data value.
        /// </summary>
        double? close { get; }
    }

    /// <summary>
    /// Point model holding the four stock prices as nullable doubles.
    /// </summary>
    internal interface IStockPointModel : IDataPointValue, IChartItem, IElementView, IChartBinding, IInterfaceQuery
    {
        double? High { get; }

        /// <summary>
        /// Gets the low data value.
        /// </summary>
        double? Low { get; }

        /// <summary>
        /// Gets the open data value.
        /// </summary>
        double? Open { get; }

        /// <summary>
        /// Gets the close data value.
        /// </summary>
        double? close { get; }
    }

    internal interface IBarPointView : ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
    {
        /// <summary>
        /// Bar width reported as a double by the plot view.
        /// </summary>
        double _barWidth();
    }

    /// <summary>
    /// Stock point view that adds the stock value model and an alternate flag to the four price
    /// values of a cartesian point.
    /// </summary>
    internal interface IStockPointView : ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
    {
        IStockValuePoint _getStockValuePointDataModel();
        bool _isAlternate();

        double? High { get; }

        /// <summary>
        /// Gets the low data value.
        /// </summary>
        double? Low { get; }

        /// <summary>
        /// Gets the open data value.
        /// </summary>
        double? Open { get; }

        /// <summary>
        /// Gets the close data value.
        /// </summary>
        double? close { get; }
    }

    /// <summary>
    /// Candlestick view. The start and end points of the top and bottom lines are each read and
    /// written through paired methods, so layout can store the computed line ends.
    /// </summary>
    internal interface ICandlestickPointView : IStockPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
    {
        IPoint _getTopLineStart();
        void _setTopLineStart(IPoint a);
        IPoint _getTopLineEnd();
        void _setTopLineEnd(IPoint a);
        IPoint _getBottomLineStart();
        void _setBottomLineStart(IPoint a);
        IPoint _getBottomLineEnd();
        void _setBottomLineEnd(IPoint a);
    }

    /// <summary>
    /// OHLC view with read-only start and end points for the high-low line, the open mark and the
    /// close mark.
    /// </summary>
    internal interface IOhlcPointView : IStockPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
    {
        IPoint _highLowStart();
        IPoint _highLowEnd();
        IPoint _openStart();
        IPoint _openEnd();
        IPoint _closeStart();
        IPoint _closeEnd();
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Node of a hierarchical data tree. It holds a nullable own value and a nullable summary
    /// value, a path of names, a depth, and a link to the tree's root.
    /// </summary>
    internal interface IHierarchyValueNode : IDataPoint, IDataItemsHost, IInterfaceQuery, ITreeNode<IHierarchyValueNode>, IKeyed<AggregateValue>
    {
        double? _value();
        double? _getSummaryValue();
        List<string> GetPath();
        string _valueDefinition();
        string GetName();
        int _depth();
        IHierarchyRootNode GetRoot();
    }

    /// <summary>
    /// The plot reaches its root node here, and IHierarchyRootNode reaches the plot through
    /// GetPlot, so the two link to each other.
    /// </summary>
    internal interface IHierarchicalPlot : IPlotData, IDataItemsHost, IInterfaceQuery
    {
        IHierarchicalPlotDefinition _hierarchicalPlotDefinition();
        IHierarchyRootNode GetRoot();
    }

    internal interface IHierarchyRootNode : IHierarchyValueNode, IDataPoint, IDataItemsHost, IInterfaceQuery, ITreeNode<IHierarchyValueNode>, IKeyed<AggregateValue>
    {
        // Internal definitions
        IHierarchicalPlot GetPlot();
    }

    /// <summary>
    /// Read-only encoding lists. IEncodingsDefinitionWritable2 declares the same two lists with
    /// setters.
    /// </summary>
    internal interface IEncodingsDefinition3 : IEncodingsDefinition2
    {
        List<IDetailEncoding> _detailEncodingDefinitions { get; }
        List<IValueEncoding> _valueEncodingDefinitions { get; }
    }

    internal interface IEncodingsDefinitionWritable2 : IEncodingsDefinitionWritable
    {
        List<IDetailEncoding> _detailEncodingDefinitions { get; set; }
        List<IValueEncoding> _valueEncodingDefinitions { get; set; }
    }

    internal interface IHierarchicalPlotDefinition : IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
    {
        /// <summary>
        /// The encodings, detail definition and value definition that the hierarchical plot works
        /// from.
        /// </summary>
        IEncodingsDefinition3 _encodingsDefinition { get; }
        IMultiFieldDetailEncoding _detailDefinition();
        IAggregatedValueEncoding _valueDefinition();
    }

    /// <summary>
    /// Hierarchical plot view. It exposes its definition, its data model, the root point view and
    /// the layout policy used for point views.
    /// </summary>
    internal interface IHierarchicalPlotView : IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
    {
        IHierarchicalPlotDefinition _getHierarchicalPlotDefinition();
        IHierarchicalPlot _getHierarchicalPlotDataModel();
        IHierarchyPointView _getRootPointView();
        IHierarchyPointLayoutPolicy _getPointViewLayoutPolicy();
        IFormatter _stringFormatting();
    }

    /// <summary>
    /// Point view in a hierarchy. It has child views, a depth, a name path and a key, plus two
    /// visitor traversals whose contexts must implement IEventState.
    /// </summary>
    internal interface IHierarchyPointView : IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding
    {
        IHierarchicalPlotView _getHierarchicalPlotView();
        string _getName();
        void _traverseHierarchicalChildView<TContext>(IViewVisitor<IHierarchyPointView, TContext> a, TContext b) where TContext : IEventState;
        void _traverseHierarchicalPointView<TContext>(IViewVisitor<IHierarchyPointView, TContext> a, TContext b) where TContext : IEventState;
        bool _hasSelectedPointView();
        List<IHierarchyPointView> _children { get; }
        /// <summary>
        /// The data value and summary value are plain doubles here, while IHierarchyValueNode
        /// returns them as nullable.
        /// </summary>
        double _getDataValue();
        double _getDataSummaryValue();
        int _depth();
        List<string> GetPath();
        AggregateValue GetKey();
    }

    internal interface IHierarchyDataDefinition : ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition
    {
        /// <summary>
        /// Data field definitions for the hierarchy, as a read-only list.
        /// </summary>
        List<IDataFieldDefinition> _dataFieldDefinitions { get; }
    }

    internal interface IHierarchyPointLayoutPolicy
    {
        /// <summary>
        /// For each hierarchy point view, decides whether to filter it out and which value drives
        /// its layout size.
        /// </summary>
        bool _shouldFilter(IHierarchyPointView a);
        double _getLayoutVisualValue(IHierarchyPointView a);
    }

    internal interface IHierarchyPointLayoutPolicyBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder receives the plot view, so the layout policy can depend on the plot it
        /// serves.
        /// </summary>
        IHierarchyPointLayoutPolicy _buildHierarchicalPointViewLayoutPolicy(IPlotViewBase a);
    }
}
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ISunburstRootSource : IPlotModel, IElementView, IChartBinding, IInterfaceQuery
    {
        /// <summary>
        /// Source that gives access to the root sunburst node.
        /// </summary>
        ISunburstNode Root { get; }
    }

    internal interface ISunburstNode : IChartItem, IElementView, IChartBinding, IInterfaceQuery
    {
        /// <summary>
        /// Sunburst node with a name, a depth, a nullable value, a detail key and child nodes.
        /// </summary>
        string valueDefinition { get; }
        AggregateValue detail { get; }
        string Name { get; }
        int depth { get; }
        double? value { get; }
        List<ISunburstNode> children { get; }
    }

    internal interface ISunburstPlotView : IHierarchicalPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
    {
        /// <summary>
        /// Sunburst view that adds a root point view and a visibility policy to the hierarchical
        /// plot view.
        /// </summary>
        IPointView _getRootSunburstPointView();
        IPointVisibilityPolicy _getPointVisibilityPolicy();
        /// <summary>
        /// Visual traversal whose bool argument changes how the point views are walked. The context
        /// must implement IEventState.
        /// </summary>
        void _traverseVisualPointView<TContext>(IViewVisitor<IPointView, TContext> a, bool b, TContext c) where TContext : IEventState;
    }

    internal interface ISunburstPlotLayout
    {
        /// <summary>
        /// Lays out a hierarchy starting from the given point view inside a rectangle. It takes
        /// three doubles and a final nullable double, so the last number can be omitted.
        /// </summary>
        void _layout(IRenderSurface a, IRectangle b, IRenderState c, IHierarchyPointView d, double e, double f, double g, double? h);
    }

    internal interface ISunburstPlotLayoutBuilder : IInterfaceQuery
    {
        /// <summary>
        /// The builder receives the sunburst plot view and a single plugin configuration.
        /// </summary>
        ISunburstPlotLayout _buildPlotViewLayout(ISunburstPlotView a, IPluginConfig b);
    }
}
