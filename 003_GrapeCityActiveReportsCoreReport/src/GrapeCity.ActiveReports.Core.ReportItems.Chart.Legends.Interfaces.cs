/*
 * Declares the internal contracts that the chart report item uses to pass points, series, axes and
 * scales, overlays, annotations, legends, tooltips and filter expressions between its models,
 * definitions and views; nothing here implements behaviour. Most of these contracts extend
 * IInterfaceQuery, and many model-side ones also extend IElementView and IChartBinding, so one
 * object can be reached through several of these views. Definitions create views through factory,
 * builder and policy-provider methods. Views then lay out and render against an IRenderSurface
 * with an IRenderState. The traversal methods pass an IEventState-based context to visitors, and
 * expression text goes through a parser into IExpression2 trees that a generic visitor walks.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;


namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Base point contract shared by IRangePoint, IRadialPoint and IOffsetPoint. Each point links
	/// to its series and to its previous and next neighbours, so a caller holding any one point can
	/// walk along the others.
	/// </summary>
	internal interface IDataPointValue : IChartItem, IElementView, IChartBinding, IInterfaceQuery
	{
		string valueDefinition { get; }
		AggregateValue detail { get; }
		AggregateValue dimension { get; }
		/// <summary>
		/// Nullable, so a point may carry no numeric value at all; code reading it has to handle
		/// null rather than treat the point as zero.
		/// </summary>
		double? value { get; }
		ISeriesModel series { get; }
		int index { get; }
		IDataPointValue previous { get; }
		IDataPointValue next { get; }
		bool isMax { get; }
		bool isMin { get; }
		/// <summary>
		/// The only settable member of this contract; derived point contracts add their own
		/// settable offsets beside it.
		/// </summary>
		double? offset { get; set; }
	}
	/// <summary>
	/// Adds upper and lower bounds, typed as AggregateValue like detail and dimension rather than
	/// as double? like value.
	/// </summary>
	internal interface IRangePoint : IDataPointValue, IChartItem, IElementView, IChartBinding, IInterfaceQuery
	{
		AggregateValue upper { get; }
		AggregateValue lower { get; }
	}
	/// <summary>
	/// Series tied to an X and a Y axis option model. Its valueDefinition and detail mirror the
	/// members of the same names on IDataPointValue, whose series property leads back to an
	/// ISeriesModel.
	/// </summary>
	internal interface IAxesSeries : ISeriesModel, IElementView, IChartBinding, IInterfaceQuery
	{
		IAxisOptionModel axisX { get; }
		IAxisOptionModel axisY { get; }
		string valueDefinition { get; }
		AggregateValue detail { get; }
	}
	/// <summary>
	/// Groups chart items under one AggregateValue key. points is a List, so holders can add or
	/// remove items after the group exists.
	/// </summary>
	internal interface IPointGroup : IInterfaceQuery
	{
		AggregateValue value { get; }
		List<IChartItem> points { get; }
	}
	/// <summary>
	/// Supplies a point's field definition and its key through methods;
	/// IDetailKeyPolicy._containsDetailKey takes one of these together with a list of keys.
	/// </summary>
	internal interface IPointKeyProvider
	{
		ISingleFieldDetailEncoding _definition();
		AggregateValue _key();
	}
	internal interface ITooltipProvider : IElementView, IChartBinding, IInterfaceQuery
	{
		/// <summary>
		/// Takes an x, y position and returns the related tooltip host; that host's contains method
		/// then tests a single IPoint.
		/// </summary>
		ITooltipContentHost queryRelatedTooltipViewModel(double x, double y);
	}
	internal interface IRadialPoint : IDataPointValue, IChartItem, IElementView, IChartBinding, IInterfaceQuery
	{
		/// <summary>
		/// Separate from the inherited offset, so the radial and general offsets can be set
		/// independently; both accept null.
		/// </summary>
		double? radialOffset { get; set; }
	}
	internal interface ITooltipContentHost : IElementView, IChartBinding, IInterfaceQuery
	{
		bool contains(IPoint point);
		/// <summary>
		/// The returned type is the TooltipContent that ITextShape extends, resolved from the
		/// global namespace unless another TooltipContent is in scope.
		/// </summary>
		TooltipContent _tooltipContent();
	}
	internal interface IOffsetPoint : IDataPointValue, IChartItem, IElementView, IChartBinding, IInterfaceQuery
	{
		/// <summary>
		/// Separate nullable x and y offsets beside the inherited offset, so each axis direction
		/// can be adjusted on its own.
		/// </summary>
		double? xOffset { get; set; }
		double? yOffset { get; set; }
	}
	internal interface IStringifiable : IInterfaceQuery
	{
		/// <summary>
		/// Produces an ITypedValue, which pairs a settable Type name with a settable string value.
		/// </summary>
		ITypedValue _stringify();
	}
	internal interface ITypedValue
	{
		string Type { get; set; }
		string value { get; set; }
	}
	/// <summary>
	/// Pairs a test on an expression string with a lookup for it. getIdentityValue returns object,
	/// so callers cast the result themselves.
	/// </summary>
	internal interface IIdentityResolver
	{
		bool isIdentityExpression(string expression);
		object getIdentityValue(string expression);
	}
	internal interface IFilterable : IInterfaceQuery
	{
		bool filter(object value, string expression);
	}
	internal interface IFormatter
	{
		/// <summary>
		/// locale defaults to null, so a call with only format and value leaves the locale choice
		/// to the implementation; defaultFormat picks a format from a DataType and an optional
		/// flag.
		/// </summary>
		string format(string format, AggregateValue value, string locale = null);
		string defaultFormat(GrapeCity.DataVisualization.Options.DataType dataType, bool? flag);
	}
	/// <summary>
	/// Geometry contract returned by ISpacePolicyProvider._buildPointSpacePolicy for a plot view.
	/// The donut methods share one parameter set (centre x and y, inner and outer radius, start and
	/// sweep angle), and _getSpace exposes the spacing value alongside them.
	/// </summary>
	internal interface IDonutShapeBuilder
	{
		double _getSpace();
		IRectangle _calcTreeMapPointLayoutRectangleWithSpace(IRectangle rectangle, IRectangle bounds);
		IPath _buildDonutSegmentWithSpace(double centerX, double centerY, double innerRadius, double outerRadius, double startAngle, double sweepAngle, ICornerRadius cornerRadius);
		/// <summary>
		/// Adds ringStart and ringEnd to the parameters of _buildDonutSegmentWithSpace. Only these
		/// two path builders take an ICornerRadius; the sector-info methods do not.
		/// </summary>
		IPath _buildDonutSegmentRingWithSpace(double centerX, double centerY, double innerRadius, double outerRadius, double startAngle, double sweepAngle, double ringStart, double ringEnd, ICornerRadius cornerRadius);
		ISectorShape _calculateDonutShapeInfoBeforeSpace(double centerX, double centerY, double innerRadius, double outerRadius, double startAngle, double sweepAngle);
		ISectorShape _calculateDonutShapeInfoAfterSpace(double centerX, double centerY, double innerRadius, double outerRadius, double startAngle, double sweepAngle);
		/// <summary>
		/// Takes the shared segment parameters plus a radius and an angle, and returns a single
		/// IPoint.
		/// </summary>
		IPoint _getPointCoordOnDonutShapeWithSpace(double centerX, double centerY, double innerRadius, double outerRadius, double startAngle, double sweepAngle, double radius, double angle);
	}
	internal interface ISpacePolicyProvider : IInterfaceQuery
	{
		IDonutShapeBuilder _buildPointSpacePolicy(IPlotViewBase plotView, IPluginConfig config);
	}
	internal interface IPropertyChangeNotifier
	{
		void _onPropertyChanged(string propertyName);
	}
	/// <summary>
	/// The sender is typed as the PropertyChangeNotifier class, not the IPropertyChangeNotifier
	/// interface above, so a handler receives that concrete type.
	/// </summary>
	internal delegate void PropertyChangeHandler(PropertyChangeNotifier sender, string propertyName);
	/// <summary>
	/// Reads and writes through a path of string segments, while IKeyedValueAccessor uses a single
	/// key. Both wrap reads in ValueBox and accept object for writes.
	/// </summary>
	internal interface IValueAccessor2
	{
		ValueBox ReadValue(List<string> path);
		void WriteValue(List<string> path, object value);
	}
	internal interface IKeyedValueAccessor : IInterfaceQuery
	{
		/// <summary>
		/// flag defaults to false, so ReadValue(key) and ReadValue(key, false) are the same call.
		/// </summary>
		ValueBox ReadValue(string key, bool flag = false);
		void WriteValue(string key, object value);
	}
	/// <summary>
	/// Has the same type as IAxisBuilder.build's onUpdate parameter and receives an IAxisScale2,
	/// the type build returns.
	/// </summary>
	internal delegate void AxisUpdateCallback(IAxisScale2 scale);
	/// <summary>
	/// Chooses an IAxisScale for an axis option model and a scale type. The linear, log, label and
	/// date calculator contracts below all extend IAxisScale, so any of them fits this return type
	/// and the scalePolicy parameter of IAxisBuilder.build.
	/// </summary>
	internal interface IAxisScalePolicyProvider : IInterfaceQuery
	{
		IAxisScale buildAxisScalePolicy(IAxisOptionModel axis, GrapeCity.DataVisualization.Options.ValueScaleType scaleType);
	}
	internal interface ILinearScaleCalculator : IAxisScale, IInterfaceQuery
	{
		IScaleRange calculateMinMax(double? min, double? max);
		/// <summary>
		/// Only the linear calculator's custom min/max takes adjustMin and adjustMax flags; the
		/// log, label and date variants take bounds alone.
		/// </summary>
		IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax, bool adjustMin, bool adjustMax);
		IScaleRange adjustMinMaxByOrigin(double min, double max, double origin);
		double calculateNiceMax(double max, double unit);
		double calculateNiceMin(double min, double unit);
		double calculateMajorUnit(double min, double max);
		/// <summary>
		/// Nullable min and max are accepted here, but unit and origin must be real numbers.
		/// </summary>
		List<double> calculateTicks(double? min, double? max, double unit, double origin);
		IScaleRange calculateValueRange(double min, double max);
	}
	internal interface ILogScaleCalculator : IAxisScale, IInterfaceQuery
	{
		IScaleRange calculateMinMax(double? min, double? max);
		IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax);
		IScaleRange adjustMinMaxByOrigin(double min, double max, double origin);
		/// <summary>
		/// Unlike the linear calculator, the nice bounds are double?, so a log scale can report no
		/// nice bound. Both take the logarithm base in place of a unit.
		/// </summary>
		double? calculateNiceMax(double max, double logBase);
		double? calculateNiceMin(double min, double logBase);
		List<double> generateMajorTicks(double min, double max, double logBase, double unit);
		List<double> generateMinorTicks(double min, double max, double logBase, double unit);
		IScaleRange calculateValueRange(double min, double max);
	}
	/// <summary>
	/// Generates labels separately from major and minor ticks. generateMinorTicks needs both the
	/// major and the minor unit.
	/// </summary>
	internal interface ILabelScaleCalculator : IAxisScale, IInterfaceQuery
	{
		IScaleRange calculateMinMax(double? min, double? max);
		IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax);
		IScaleRange adjustMinMaxByOrigin(double min, double max, double origin);
		double calculateMajorUnit(double min, double max);
		List<double> generateMajorTicks(double min, double max, double unit);
		List<double> generateMinorTicks(double min, double max, double majorUnit, double minorUnit);
		List<double> generateLabels(double min, double max, double unit);
		IScaleRange calculateValueRange(double min, double max);
	}
	internal interface IDateScaleCalculator : IAxisScale, IInterfaceQuery
	{
		IScaleRange calculateMinMax(double? min, double? max);
		IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax);
		IScaleRange adjustMinMaxByOrigin(double min, double max, double origin);
		/// <summary>
		/// Adds an optional DateMode and an optional base value to the tick inputs; min, max and
		/// unit must be real numbers.
		/// </summary>
		List<double> calculateTicks(double min, double max, double unit, DateMode? dateMode, double? baseValue);
		IScaleRange calculateValueRange(double min, double max);
	}
	internal delegate void ScaleCallback(ScriptDate date);
	/// <summary>
	/// Receives a ScaleCallback, which in turn receives a ScriptDate, so the handler decides when
	/// and how often that callback runs.
	/// </summary>
	internal delegate void ScaleCallbackHandler(ScaleCallback callback);
	internal interface IAxisBuilder
	{
		/// <summary>
		/// scalePolicy and onUpdate default to null, so a build with only the axis and a tick
		/// builder is valid; the ITickValueBuilder turns ticks into ITickValue objects.
		/// </summary>
		IAxisScale2 build(IAxis2 axis, ITickValueBuilder tickValueBuilder, IAxisScale scalePolicy = null, AxisUpdateCallback onUpdate = null);
	}
	/// <summary>
	/// Mutable scale state held as getter/setter pairs. The requested major and minor units and the
	/// actual ones are stored through separate accessors, and value maps a nullable input to a
	/// nullable output.
	/// </summary>
	internal interface IAxisScale2
	{
		ValueScaleType ScaleType { get; }
		List<double> ticks();
		double max();
		double min();
		double niceMax();
		double niceMin();
		double start();
		double end();
		double? value(double? input);
		double? _getTickNumber();
		void _setTickNumber(double? tickNumber);
		/// <summary>
		/// Domain entries are nullable while range entries are plain doubles, so a domain end can
		/// be left unset but a range end cannot.
		/// </summary>
		List<double?> _getDomain();
		void _setDomain(List<double?> domain);
		List<double> _getRange();
		void _setRange(List<double> range);
		void _internalSetRange(List<double> range);
		double _getOrigin();
		void _setOrigin(double origin);
		bool _getReversed();
		void _setReversed(bool reversed);
		double _getMajorUnit();
		/// <summary>
		/// The setter takes double? but _getMajorUnit returns double, so null can be written while
		/// a read still yields a number.
		/// </summary>
		void _setMajorUnit(double? majorUnit);
		double _getMinorUnit();
		void _setMinorUnit(double minorUnit);
		double _getActualMajorUnit();
		void _setActualMajorUnit(double majorUnit);
		double _getActualMinorUnit();
		void _setActualMinorUnit(double minorUnit);
		/// <summary>
		/// Returns ITickValue wrappers that expose each tick as Tick, while _getMajorTicks returns
		/// the raw doubles.
		/// </summary>
		List<ITickValue> _majorTickValueModels();
		List<double> _getMajorTicks();
		void _setMajorTicks(List<double> ticks);
		List<double> _getMinorTicks();
		void _setMinorTicks(List<double> ticks);
		double _getActualValue(double value);
		IScaleRange _valueRange();
		void _refresh();
	}
	internal interface IScaleRange
	{
		/// <summary>
		/// Both bounds are nullable and settable, so a calculator can return a range with either
		/// side unset.
		/// </summary>
		double? MinValue { get; set; }
		double? MaxValue { get; set; }
	}
	internal interface IDataTickScale : IAxisScale2
	{
		List<double> _dataTicks();
	}
	/// <summary>
	/// Adds padding, kept as two separate lists: one for the domain and one for the range.
	/// </summary>
	internal interface IPaddedScale : IAxisScale2
	{
		List<double> _getDomainPadding();
		void _setDomainPadding(List<double> padding);
		List<double> _getRangePadding();
		void _setRangePadding(List<double> padding);
	}
	internal interface ITickValue
	{
		double Tick { get; }
	}
	/// <summary>
	/// Builds one ITickValue from a tick and applies conditional formatting as a separate call.
	/// </summary>
	internal interface ITickValueBuilder
	{
		ITickValue _buildTickValue(double tick);
		void applyConditionalFormat();
	}
	/// <summary>
	/// The base, major and minor date modes are each nullable and settable, while _getBaseValue
	/// returns a plain double and has no setter.
	/// </summary>
	internal interface IDateScale : IAxisScale2
	{
		DateMode? _getBaseDateMode();
		void _setBaseDateMode(DateMode? mode);
		DateMode? _getMajorDateMode();
		void _setMajorDateMode(DateMode? mode);
		DateMode? _getMinorDateMode();
		void _setMinorDateMode(DateMode? mode);
		double _getBaseValue();
	}
	/// <summary>
	/// _updateDomain accepts nullable bounds, but _getMinimum and _getMaximum return plain doubles.
	/// _scaleValue maps one value to an IColorStop, and _calculateColorStopsOfRange returns the
	/// list of stops for a start and end value.
	/// </summary>
	internal interface IColorScale
	{
		bool _reversed { get; set; }
		double _getMinimum();
		double _getMaximum();
		List<IColorStop> _getRange();
		void _updateDomain(double? min, double? max);
		void _updateRange(List<IColorStop> range);
		IColorStop _scaleValue(double value);
		List<IColorStop> _calculateColorStopsOfRange(double start, double end);
	}
	internal interface IShapeContainer : IChartBinding, IInterfaceQuery
	{
		List<IShape> shapes { get; }
	}
	/// <summary>
	/// An interface can only extend interfaces, so the global TooltipContent is itself an
	/// interface; a text shape with a style and Text can be used wherever that type is expected.
	/// </summary>
	internal interface ITextShape : global::TooltipContent
	{
		IStyle2 style { get; }
		string Text { get; }
	}
	internal interface IHtmlProvider : IInterfaceQuery
	{
		string GetHtml();
	}
	/// <summary>
	/// Pairs drawing onto an IRenderSurface with a point containment test;
	/// ITrackerContainer._tracker returns a list of these.
	/// </summary>
	internal interface IHitTracker
	{
		void Draw(IRenderSurface surface);
		bool contains(IPoint point);
	}
	/// <summary>
	/// Each derived state adds one settable field to IEventState: a containment flag here, a
	/// hit-test result or a rectangle below.
	/// </summary>
	internal interface IContainmentState : IEventState
	{
		bool _contained { get; set; }
	}
	internal interface IHitTestState : IEventState
	{
		PlotElementInfo _hitTestResult { get; set; }
	}
	/// <summary>
	/// Base context type for the _traverse methods on IPlotViewBase, whose TContext is constrained
	/// to IEventState. _cancel and _index are both settable, so a visitor can write them during a
	/// traversal.
	/// </summary>
	internal interface IEventState
	{
		bool _cancel { get; set; }
		double _index { get; set; }
	}
	internal interface IRectangleState : IEventState
	{
		IRectangle _rectangle { get; set; }
	}
	/// <summary>
	/// Every value holder in this group extends IStringFormatter, so each one renders through
	/// _toString with a format and a locale.
	/// </summary>
	internal interface IDataValueHolder : IStringFormatter, IInterfaceQuery
	{
		IColor value { get; }
	}
	internal interface IValueHolder2 : IStringFormatter, IInterfaceQuery
	{
		AggregateValue value { get; }
	}
	internal interface IRangeValue : IStringFormatter, IInterfaceQuery
	{
		/// <summary>
		/// value is typed as IRangeValue itself, and IDistanceRange's value likewise returns
		/// IDistanceRange.
		/// </summary>
		IRangeValue value { get; }
		ScriptDate lower { get; }
		ScriptDate upper { get; }
	}
	internal interface IDistanceRange : IStringFormatter, IInterfaceQuery
	{
		IDistanceRange value { get; }
		double distance { get; }
		/// <summary>
		/// The bounds are nullable while distance is a plain double, so a distance can exist
		/// without either bound.
		/// </summary>
		double? lower { get; }
		double? upper { get; }
	}
	internal interface IPreviousValue : INumericValue, IStringFormatter, IInterfaceQuery
	{
		/// <summary>
		/// Adds a nullable previous value beside the nullable value inherited from INumericValue.
		/// </summary>
		double? previous { get; }
	}
	internal interface INumericValue : IStringFormatter, IInterfaceQuery
	{
		double? value { get; }
	}
	internal interface IStringFormatter : IInterfaceQuery
	{
		string _toString(string format, string locale);
	}
	internal interface IHoverableModel : IElementView, IChartBinding, IInterfaceQuery
	{
		bool hover { get; set; }
		AggregateValue value { get; }
		TextStyle textStyle { get; }
		/// <summary>
		/// Returns the models linked to this one, typed only as IElementView; ILegendItemModel
		/// declares the same method.
		/// </summary>
		List<IElementView> relatedModels();
	}
	internal interface IAxisOptionModel : IElementView, IChartBinding, IInterfaceQuery
	{
		/// <summary>
		/// All four numeric settings are nullable, so an unset bound or unit can be told apart from
		/// zero. This model is the input to IAxisScalePolicyProvider.buildAxisScalePolicy and the
		/// type of IAxesSeries.axisX and axisY.
		/// </summary>
		double? max { get; }
		double? min { get; }
		double? majorUnit { get; }
		double? minorUnit { get; }
		GrapeCity.DataVisualization.Options.AxisPosition position { get; }
		GrapeCity.DataVisualization.Options.AxisType axisType { get; }
	}
	internal interface IHoverable2 : IElementView, IChartBinding, IInterfaceQuery
	{
		bool hover { get; set; }
	}
	internal interface IOrientedAxis : IElementView, IChartBinding, IInterfaceQuery
	{
		GrapeCity.DataVisualization.Chart.Orientation orientation { get; }
		bool isMajor { get; }
	}
	internal interface IControlHost : IChartLayout, IElementView, IChartBinding, IInterfaceQuery
	{
		IChartControl control { get; }
	}
	internal interface IRenderHitTest
	{
		void render(IRenderSurface surface);
		/// <summary>
		/// Returns a PlotElementInfo, the same type that IHitTestState._hitTestResult holds.
		/// </summary>
		PlotElementInfo hitTest(IPoint point);
	}
	/// <summary>
	/// The model tree runs from plot area to IPlotsPaneModel to IPlotModel to IChartItem, and each
	/// chart item links back through plot, plots and plotArea.
	/// </summary>
	internal interface IPlotAreaModel : IElementView, IChartBinding, IInterfaceQuery
	{
		int row { get; }
		int column { get; }
		List<ILegendInfo> legends { get; }
		List<IPlotsPaneModel> plotsPanes { get; }
	}
	internal interface IPlotModel : IElementView, IChartBinding, IInterfaceQuery
	{
		List<object> items { get; }
		List<IChartItem> points { get; }
		string name { get; }
		PlotOption2 option { get; }
		List<IOverlayOptionHolder> overlays { get; }
	}
	internal interface IPlotsPaneModel : IDataModelSink, IElementView, IChartBinding, IInterfaceQuery
	{
		List<IPlotModel> plots { get; }
	}
	internal interface IChartItem : IElementView, IChartBinding, IInterfaceQuery
	{
		/// <summary>
		/// A string-keyed dictionary of AggregateValue that differs from the untyped items list
		/// below only by letter case, so code must pick the right one.
		/// </summary>
		Dictionary<string, AggregateValue> Items { get; }
		List<object> items { get; }
		IMarkerStyle style { get; }
		ISelectionStyleOption selectedStyle { get; }
		ISelectionStyleOption unselectedStyle { get; }
		ILabelBase Text { get; }
		TooltipOption tooltip { get; }
		IPlotModel plot { get; }
		List<IPlotModel> plots { get; }
		IPlotAreaModel plotArea { get; }
		ILabelElement dataLabel { get; }
		string additionalKind { get; set; }
		bool selected { get; set; }
		bool hover { get; set; }
		bool isVisible();
	}
	/// <summary>
	/// Generic position query; IPlotView2 uses it with ITrackerContainer as the result type.
	/// </summary>
	internal interface IRelatedViewQuery<T0> : IElementView, IChartBinding, IInterfaceQuery
	{
		T0 _queryRelatedViewModel(double x, double y);
	}
	internal interface ISeriesModel : IElementView, IChartBinding, IInterfaceQuery
	{
		List<object> items { get; }
		List<IChartItem> points { get; }
		/// <summary>
		/// Kept as a separate list from points, so code drawing or counting visible points must not
		/// use points.
		/// </summary>
		List<IChartItem> visiblePoints { get; }
		IMarkerStyle style { get; }
		IColor color { get; set; }
		bool selected { get; set; }
		bool hover { get; set; }
	}
	internal interface ITrackerContainer : IContainable, IElementView, IChartBinding, IInterfaceQuery
	{
		List<IHitTracker> _tracker();
	}
	internal interface IContainable : IElementView, IChartBinding, IInterfaceQuery
	{
		bool contains(IPoint point);
	}
	internal interface ILegendBlock : ILegendInfo, IElementView, IChartBinding, IInterfaceQuery
	{
		List<ILegendItemModel> items { get; }
	}
	internal interface ILabelText : IElementView, IChartBinding, IInterfaceQuery
	{
		string text { get; }
	}
	internal interface ILegendItemModel : IElementView, IChartBinding, IInterfaceQuery
	{
		string title { get; }
		double? Size { get; }
		IColor color { get; }
		string shape { get; }
		ILabelText label { get; }
		SymbolModel symbol { get; }
		bool visible { get; set; }
		bool selected { get; set; }
		bool hover { get; set; }
		List<IElementView> relatedModels();
	}
	internal interface ILegendInfo : IElementView, IChartBinding, IInterfaceQuery
	{
		string title { get; }
		/// <summary>
		/// A double rather than an enum or int.
		/// </summary>
		double KindCode { get; }
	}
	internal interface ITitled : IElementView, IChartBinding, IInterfaceQuery
	{
		string title { get; }
	}
	internal interface IRenderer3 : IInterfaceQuery
	{
		/// <summary>
		/// Draws a view on a surface with a render state. IRenderFactory creates these from a type
		/// string, a view and a plugin config.
		/// </summary>
		void _render(IView view, IRenderSurface surface, IRenderState state);
	}
	internal interface IRenderFactory : IInterfaceQuery
	{
		IRenderer3 _buildViewRender(string type, IView view, IPluginConfig config);
	}
	internal interface IGroupKeyBuilder<T0>
	{
		/// <summary>
		/// Builds a grouping key of the caller's chosen type from an untyped value.
		/// </summary>
		T0 _buildGroupingKey(object value);
	}
	/// <summary>
	/// Reads a typed value from a System.Text.Json element, with ExpressionOptions passed in as
	/// well.
	/// </summary>
	internal delegate T0 JsonValueReader<T0>(JsonElement element, ExpressionOptions options);
	internal interface IStrictModeOption : IChartOption
	{
		bool? _strictMode { get; }
	}
	/// <summary>
	/// IAnnotationDefinition already brings in every other listed base, so this contract adds only
	/// the line overlay option getter; ITextGroupDefinition below does the same for a text group.
	/// </summary>
	internal interface ILineOverlayDefinition : IAnnotationDefinition, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
	{
		LineOverlayOption _getLineOverlayOption();
	}
	internal interface IPointLink : IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
	{
		/// <summary>
		/// Start and end are read separately, but _updateLocation sets both in one call.
		/// </summary>
		IPoint _getStart();
		IPoint _getEnd();
		void _updateLocation(IPoint start, IPoint end);
	}
	internal interface ITextGroupDefinition : IAnnotationDefinition, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
	{
		IAnnotationGroup _getTextGroupOverlayOption();
	}
	internal interface ISymbolShape : IShapeBox, IRotatable, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
	{
		/// <summary>
		/// Symbol size is read as an ISize but written as separate width and height.
		/// </summary>
		ISize _getSymbolSize();
		void _setSymbolSize(double width, double height);
		string _getText();
		void _setText(string text);
	}
	internal interface ITextLerp : IShapeBox, IRotatable, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
	{
		string _getText();
		void _setText(string text);
		/// <summary>
		/// Nullable, so a text shape may report no lerped state at all.
		/// </summary>
		bool? _getLerped();
	}
	/// <summary>
	/// Position, size, connection point and junction point as getter/setter pairs. Points are read
	/// as IPoint but written as separate x and y, and translate moves the box by a delta.
	/// </summary>
	internal interface IShapeBox : IRotatable, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
	{
		double _getLeft();
		void _setLeft(double left);
		double _getTop();
		void _setTop(double top);
		double _getWidth();
		void _setWidth(double width);
		double _getHeight();
		void _setHeight(double height);
		IPoint _getConnectionPoint();
		void _setConnectionPoint(double x, double y);
		IPoint _getJunctionPoint();
		void _setJunctionPoint(double x, double y);
		void translate(double dx, double dy);
	}
	/// <summary>
	/// Annotation behaviour with separate layout and render steps that both take a surface and a
	/// state. Bind gets its attachment agent from a factory, and _clone returns another
	/// IAnnotation.
	/// </summary>
	internal interface IAnnotation : IInterfaceQuery
	{
		IInterpolable _getTransformInfo();
		void _applyCustomStyle(IStyle2 style);
		IAnnotation _clone();
		bool _containStroke(IPoint point);
		IAttachmentAgent Bind(IAttachmentAgentFactory factory);
		void _layout(IRenderSurface surface, IRenderState state);
		void _render(IRenderSurface surface, IRenderState state);
		double xOffset { get; set; }
		double yOffset { get; set; }
		void _destruct();
	}
	internal interface IRotatable : IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
	{
		double _getRotation();
		void _setRotation(double rotation);
		double _getScaleX();
		void _setScaleX(double scaleX);
		double _getScaleY();
		void _setScaleY(double scaleY);
		/// <summary>
		/// Skew has getters only, while rotation and scale also have setters.
		/// </summary>
		double _getSkewX();
		double _getSkewY();
		void init();
	}
	internal interface IMatrixAnnotation : IAnnotation, IInterfaceQuery
	{
		void _updateMatrix(IMatrix matrix);
	}
	/// <summary>
	/// Base for interpolable shape state: assign takes values from another instance, and lerp takes
	/// a start, an end and a ratio. IValueEquatable and ICloneable are brought in through the same
	/// type argument.
	/// </summary>
	internal interface IInterpolable : IValueEquatable<IInterpolable>, ICloneable<IInterpolable>
	{
		void assign(IInterpolable source);
		void lerp(IInterpolable start, IInterpolable end, double ratio);
	}
	internal interface IAnnotationDefinition : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
	{
		IAnnotation2 _getAnnotationOverlayOption();
	}
	internal interface IAnnotationView : IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		/// <summary>
		/// IAnnotationView and IAnnotationViewDefinition link both ways: this returns the
		/// definition, and the definition lists its item views.
		/// </summary>
		IAnnotationViewDefinition _getAnnotationOverlayView();
		IAnnotation _getAnnotation();
		void _updateAnnotation(IAnnotation annotation);
	}
	internal interface IAnnotationViewDefinition : IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IAnnotationDefinition _getAnnotationOverlayDefinition();
		string AnnotationType();
		List<IAnnotationView> _getAnnotationOverlayItemViews();
		IStyle2 _annotationStyle();
	}
	/// <summary>
	/// Overlay definition that builds its overlay view for a given plot view;
	/// IOverlayDefinitionFactory creates these from a plot definition, a chart option and a plugin
	/// config.
	/// </summary>
	internal interface IOverlayDefinition : IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		ConditionOption _getOverlayOption();
		GrapeCity.DataVisualization.Options.OverlayDisplay _getDisplay();
		IOverlayViewBase _buildOverlayView(IPlotViewBase plotView);
	}
	internal interface IOverlayDefinitionFactory : IInterfaceQuery
	{
		IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption option, IPluginConfig config);
	}
	internal interface IOverlayItem : IElementView, IChartBinding, IInterfaceQuery
	{
		IStyle2 style { get; }
		IOverlayOptionHolder overlay { get; }
		bool hover { get; set; }
	}
	internal interface IOverlayOptionHolder : IElementView, IChartBinding, IInterfaceQuery
	{
		IChartOption option { get; }
	}
	internal interface IAttachmentAgent
	{
		/// <summary>
		/// _filter tests a target and _onAttached receives the overlay view;
		/// IAttachmentAgentFactory looks agents up by type string and target.
		/// </summary>
		string _type();
		bool _filter(IInterfaceQuery target);
		void _onAttached(IOverlayView2 view);
	}
	internal interface IAttachmentAgentFactory
	{
		IAttachmentAgent _queryAttachmentAgent(string type, IInterfaceQuery target);
	}
	internal interface ILineEndpoints
	{
		IPoint start { get; set; }
		IPoint EndPoint { get; set; }
	}
	/// <summary>
	/// Takes an inner and an outer RotatedShape and returns a RotatedShape from the layout.
	/// </summary>
	internal interface ILayoutRotator : IInterfaceQuery
	{
		RotatedShape layoutWithInnerAndOutterRotateRect(RotatedShape inner, RotatedShape outer);
	}
	internal interface IExpressionHolder
	{
		string _expression { get; }
	}
	/// <summary>
	/// Settable X and Y, plus a _clone returning IPoint2D; ILineSegment exposes its ends as this
	/// type.
	/// </summary>
	internal interface IPoint2D : IInterfaceQuery
	{
		double X { get; set; }
		double Y { get; set; }
		bool _center();
		string _toString();
		IPoint2D _clone();
	}
	internal interface ICondition : IFilterElement
	{
		string _condition { get; }
	}
	/// <summary>
	/// Parses text into a list of filter elements, which can be conditions, indexes or ranges.
	/// </summary>
	internal interface IRangeParser
	{
		List<IFilterElement> _build(string text);
	}
	internal interface IIndexCondition : IFilterElement
	{
		double _index { get; }
	}
	internal interface IRangeCondition : IFilterElement
	{
		/// <summary>
		/// Start, End and Step are each nullable, so a range may leave any of them unset.
		/// </summary>
		double? _start { get; }
		double? End { get; }
		double? Step { get; }
	}
	/// <summary>
	/// Evaluates with an IPointPathResolver, which returns an AggregateValue for a property path
	/// string; the result is untyped.
	/// </summary>
	internal interface IExpressionEvaluator2
	{
		object _evaluate(IPointPathResolver resolver);
	}
	internal interface IPointPathResolver : IInterfaceQuery
	{
		AggregateValue _getPointPathPropertyValue(string path);
	}
	/// <summary>
	/// Exposes one token at a time through _token, with a separate _nextToken call to advance.
	/// </summary>
	internal interface ITokenStream
	{
		IToken _token();
		void _nextToken();
	}
	internal interface IExpressionParser2
	{
		/// <summary>
		/// Parses text into an IExpression2 tree; each node reports its SyntaxTreeKind, and the
		/// node interfaces below hold the child expressions.
		/// </summary>
		IExpression2 _parse(string text);
	}
	internal interface IToken
	{
		_TokenKind _kind { get; }
		string _text { get; }
	}
	internal interface IBinaryExpression : IExpression2
	{
		IExpression2 _leftOperand { get; }
		IExpression2 _rightOperand { get; }
	}
	internal interface IConditionalExpression : IExpression2
	{
		IExpression2 _condition { get; }
		IExpression2 _trueExpression { get; }
		IExpression2 _falseExpression { get; }
	}
	internal interface IElementAccessExpression : IExpression2
	{
		IExpression2 _expression { get; }
		IExpression2 _argumentExpression { get; }
	}
	internal interface IExpression2
	{
		SyntaxTreeKind Kind { get; }
	}
	internal interface IIdentifierExpression : IExpression2
	{
		string Name { get; }
	}
	internal interface ILiteralExpression : IExpression2
	{
		object _value { get; }
	}
	internal interface IParentsExpression : IExpression2
	{
		IExpression2 _expression { get; }
	}
	internal interface IPropertyAccessExpression : IExpression2
	{
		IExpression2 _expression { get; }
		string Name { get; }
	}
	/// <summary>
	/// Has one method per node interface, plus _visitAt, which also takes an identifier node, and a
	/// general _visit entry that accepts any IExpression2.
	/// </summary>
	internal interface IExpressionVisitor<T0>
	{
		T0 _visitBinary(IBinaryExpression expression);
		T0 _visitUnary(IUnaryExpression expression);
		T0 _visitConditional(IConditionalExpression expression);
		T0 _visitElementAccess(IElementAccessExpression expression);
		T0 _visitPropertyAccess(IPropertyAccessExpression expression);
		T0 _visitParents(IParentsExpression expression);
		T0 _visitLiteral(ILiteralExpression expression);
		T0 _visitIdentifier(IIdentifierExpression expression);
		T0 _visitAt(IIdentifierExpression expression);
		T0 _visit(IExpression2 expression);
	}
	internal interface IUnaryExpression : IExpression2
	{
		IExpression2 _operand { get; }
	}
	internal interface IAnnotationPlacement : IInterfaceQuery
	{
		GrapeCity.DataVisualization.Options.AnnotationPosition position { get; }
		GrapeCity.DataVisualization.Options.Placement placement { get; }
	}
	internal interface IBoundingRectProvider : IInterfaceQuery
	{
		IRectangle _getBoundingRectangle();
	}
	internal interface ILineSegment : IInterfaceQuery
	{
		IPoint2D _start();
		IPoint2D GetEnd();
	}
	/// <summary>
	/// Width and height are plain doubles here, but nullable on IImageOverlay; only the angle is
	/// nullable here.
	/// </summary>
	internal interface IShapeOverlay : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		double width { get; }
		double height { get; }
		double? angle { get; }
	}
	internal interface IErrorBarOverlay2 : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		/// <summary>
		/// Both error amounts are settable and nullable, so either side of an error bar can be left
		/// unset.
		/// </summary>
		double? positive { get; set; }
		double? negative { get; set; }
		GrapeCity.DataVisualization.Options.ErrorBarOrientation orientation { get; }
	}
	internal interface IOverlayContainer : IOverlayOptionHolder, IElementView, IChartBinding, IInterfaceQuery
	{
		List<IOverlayItem> overlayItems { get; }
	}
	internal interface IImageOverlay : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		double? width { get; }
		double? height { get; }
		double? angle { get; }
		string source { get; }
	}
	internal interface ILinkOverlay : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		string start { get; }
		string EndText { get; }
	}
	/// <summary>
	/// Adds a settable symbol to the text overlay contract, so a symbol overlay also has Text2 and
	/// textStyle.
	/// </summary>
	internal interface ISymbolOverlay : ITextOverlay, IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		IMarkerOptions symbol { get; set; }
	}
	internal interface ITextOverlay : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		string Text2 { get; }
		TextStyle textStyle { get; }
	}
	internal interface ISeriesNameOverlay : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		string seriesName { get; }
	}
	internal interface IBoxOverlay : IOverlayItem, IElementView, IChartBinding, IInterfaceQuery
	{
		double width { get; }
		double height { get; }
		double? angle { get; }
	}
	internal interface IDetailKeyPolicy : IInterfaceQuery
	{
		/// <summary>
		/// Decides whether a key list contains the key of the given IPointKeyProvider;
		/// IDetailKeyPolicyProvider builds the policy.
		/// </summary>
		bool _containsDetailKey(List<AggregateValue> keys, IPointKeyProvider provider);
	}
	internal interface IDetailKeyPolicyProvider : IInterfaceQuery
	{
		IDetailKeyPolicy _buildOverlayDetailKeyPolicy();
	}
	internal interface IOverlayRange
	{
		double? minX { get; }
		double? maxX { get; }
		double? minY { get; }
		double? maxY { get; }
	}
	internal interface IRangePolicyProvider : IInterfaceQuery
	{
		IRangeCalculator buildRangePolicy();
	}
	internal interface IRangeCalculator
	{
		/// <summary>
		/// Every bound defaults to null, and IOverlayRange reports each bound as nullable.
		/// </summary>
		IOverlayRange getOverlayRange(double? minX = null, double? maxX = null, double? minY = null, double? maxY = null);
	}
	internal interface IBlockGenerator
	{
		/// <summary>
		/// Builds legend items from an IItemizedLegend.
		/// </summary>
		List<LegendItemBase> _generate(IItemizedLegend legend);
	}
	internal interface IAnnotationStyleHolder : ILegendSymbol
	{
		IStyle2 _annotationStyle { get; }
	}
	internal interface IOverlayView2 : IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
	{
		/// <summary>
		/// Per-item overlay view: it returns its owning IOverlayViewBase and converts itself to an
		/// IOverlayItem model through _toOverlayItemModel.
		/// </summary>
		IOverlayViewBase _getOverlayView();
		void _layout(IRenderSurface surface, IRenderState state);
		void _initializeStyle();
		void initialize();
		void _runConditionalFormatRules();
		bool _hasLegend();
		IOverlayItem _toOverlayItemModel();
	}
	internal interface IOverlayViewBase : IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IOverlayDefinition _getDefinition();
		void _buildOverlayItemViews();
		IColor _getColor();
		void _initializeStyle();
	}
	/// <summary>
	/// _createView builds the IPlotView2 for a chart view and a name; PlotViewFactory5 has the same
	/// shape with a generic definition in place of this one.
	/// </summary>
	internal interface IPlotAreaDefinition2 : IChartModel, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
	{
		PlotAreaOption _plotAreaOption { get; }
		IPlotView2 _createView(IChartView chartView, string name);
	}
	internal interface IPlotAreaDefinitionFactory : IInterfaceQuery
	{
		IPlotAreaDefinition2 _buildPlotAreaDefinition(IDvDefinition definition, PlotAreaOption option, List<PlotOption2> plotOptions);
	}
	internal interface IPlotView2 : IPlotAreaContainer, IRectangleView, IView, IInterfaceQuery, ILayoutable, IIdentifiable, IDisposableView, IRectangularBounds, IStyleHolder, IMarkerView, IRelatedViewQuery<ITrackerContainer>, IElementView, IChartBinding
	{
		IColorIterator _colorIterator { get; }
		IPlotAreaDefinition2 _getDefinition();
		IChartView GetDvView();
		List<IPlotViewBase> _getPlotViews();
		List<ILegendView> _getLegendViews();
		void _loadDataSources(IDataSourceCollection dataSources);
		void _layoutData();
		/// <summary>
		/// Settable dirty flag kept beside _loadDataSources and _layoutData.
		/// </summary>
		bool _isDataDirty { get; set; }
	}
	internal delegate IPlotView2 PlotViewFactory5<T0>(IChartView chartView, T0 definition, string name);
	internal interface IPlotDefinition2 : IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
	{
		PlotConfigOption _plotConfigOption { get; }
		IValueColorProvider _valueColorProvider { get; }
		ISchema _dataSchema { get; }
		IPlotDataBuilder _plotDataBuilder { get; }
		IPlotViewBuilder _plotViewBuilder { get; }
		IVisualOrderPolicy _hoverBehaviorPolicy { get; }
		IPlotDefinition _getLayoutDefinition();
		string _getDataModelType();
		string _getType();
		string _getCoordinateSystemType();
		IEncodingsDefinition2 _getEncodingsDefinition();
		List<IOverlayDefinition> _overlayDefinitions();
		List<IDataLabelDefinition> _dataLabelDefinitions();
		List<ISymbolDefinitionProvider> _getSymbolDefinitionProviderList();
		/// <summary>
		/// Walks the legend definitions through a callback typed over ILegendDescriptor.
		/// </summary>
		void _traverseLegendDefinition(LayoutCallback<ILegendDescriptor> callback);
		PlotOption2 _plotOption { get; }
		ICoordinateSystemDefinition coordinateSystemDefinition { get; set; }
		List<IAxis2> _axisOptions { get; }
		IChartModel _pointLayoutListDefinition { get; }
		ILegendSymbolViewBuilder _legendSymbolViewBuilder { get; }
		ILegendAdopter _legendAdopter { get; }
		IColorIterator _getColorIterator();
	}
	internal interface ICoordinateSystemHolder
	{
		/// <summary>
		/// Passed to IPlotDefinitionFactory._buildPlotDefinition along with the plot area
		/// definition and the plot option.
		/// </summary>
		List<ICoordinateSystemDefinition> _coordinateSystemDefinitions { get; }
	}
	internal interface IPlotDefinitionFactory : IInterfaceQuery
	{
		IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition plotAreaDefinition, PlotOption2 option, ICoordinateSystemHolder coordinateSystems);
	}
	internal partial interface IPlotAdditionView : IView, IInterfaceQuery
	{
		IPlotViewBase _getPlotView();
		GrapeCity.DataVisualization.Options.OverlayDisplay _getOverlayDisplay();
		void _layout(IRenderSurface surface, IRenderState state);
		void useData();
	}
	internal interface IPlotViewBase : IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IColorIterator _colorIterator { get; }
		IPlotDefinition2 _getDefinition();
		IPlotAreaView _getLayoutView();
		List<IChartPointView> _getPointViews();
		List<IOverlayViewBase> _getOverlayViews();
		/// <summary>
		/// Each _traverse method constrains TContext to IEventState, so the visitors can share the
		/// cancel and index fields through the context they receive.
		/// </summary>
		void _traversePointView<TContext>(IViewVisitor<IChartPointView, TContext> visitor, TContext context) where TContext : IEventState;
		void _traverseAdditionView<TContext>(IViewVisitor<IPlotAdditionView, TContext> visitor, TContext context) where TContext : IEventState;
		void _traverseOverlayView<TContext>(IViewVisitor<IOverlayViewBase, TContext> visitor, TContext context) where TContext : IEventState;
		void _traverseDataLabelContainerView<TContext>(IViewVisitor<IDataLabelView, TContext> visitor, TContext context) where TContext : IEventState;
		void _applyConditionFormattingRules();
		bool _hasSelectedPointView();
		List<IAdornedView> _getAdornerSelectingViews();
		ICoordinateSystemView _coordinateSystemView();
		IRectangle _rectangle();
		List<IChartPointView> _filterPointViews();
		ILabelBase _dataPointDataLabelOption();
		TooltipOption _dataPointTooltipOption();
		IDataLabelDefinition _textDefinition();
		void _layoutData();
		void _generateOverlays();
		/// <summary>
		/// Selects point views by an expression string.
		/// </summary>
		List<IChartPointView> _query(string expression);
		void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);
		IPlotListView _plotListView();
		ILabelRenderer _getDataLabelsRender();
	}
	internal interface IPlotViewBuilder
	{
		/// <summary>
		/// Builds a plot view from its plot area view, definition and data;
		/// IPlotDefinition2._plotViewBuilder exposes the builder.
		/// </summary>
		IPlotViewBase _buildPlotView(IPlotAreaView plotAreaView, IPlotDefinition2 definition, IPlotData data);
	}
	internal interface IPlotColorBuilder
	{
		IColor _buildColor(IView view);
	}
	internal interface IPlotColorPolicyProvider : IInterfaceQuery
	{
		/// <summary>
		/// Policy provider that returns a per-view color builder for a plot view and a plugin
		/// config.
		/// </summary>
		IPlotColorBuilder _buildPlotColorPolicy(IPlotViewBase plotView, IPluginConfig config);
	}
	internal interface IPointColorBuilder
	{
		IColor _buildColor(IChartPointView pointView);
	}
	/// <summary>
	/// Exposes its point color builder and builds the normal, selected, unselected and hover styles
	/// for a point view; only the selected variant also takes an ISelectionStyleOption.
	/// </summary>
	internal interface IPointStyleBuilder
	{
		IPointColorBuilder _pointColorBuilder { get; }
		IStyle2 _buildPointStyle(IChartPointView pointView);
		IStyle2 _buildSelectedPointStyle(IChartPointView pointView, ISelectionStyleOption selectedStyle);
		IStyle2 _buildUnselectedPointStyle(IChartPointView pointView);
		IStyle2 _buildHoverPointStyle(IChartPointView pointView);
	}
}
