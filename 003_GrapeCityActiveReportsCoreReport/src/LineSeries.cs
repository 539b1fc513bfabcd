/*
 * Builds and draws a line series as a set of connected segments. After the base layout,
 * LayoutPointViews takes the viewport point views, GroupPoints splits them into runs of connected
 * points, and CreateSegments turns each run into a StyledSegmentBuilder whose curve points come
 * from CreateSegmentPoints. Drawing, hit testing, tooltips, shape export and segment lookup all
 * walk the shared _segments list through visitor callbacks. That list is replaced on every layout
 * and is empty before the first one, so those operations find nothing until layout has run.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Line-series view whose geometry lives entirely in _segments; the point view class comes from
	/// the axis mode and the curve point class from the line aspect.
	/// </summary>
	internal class LineSeries : CartesianSeriesView2<ICartesianGroupView, ISymbolPointView>, ILineSeriesView, ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, ICurveSeriesShapeView, ISeriesShapeView, IDrawable, ILineAspectHolder, IStyledPoint, ITooltipProvider, ITooltipContentHost
	{
		/// <summary>
		/// Returned by queryInterface for one interface name and flushed by RenderContent.
		/// </summary>
		private readonly ElementCollection _elements;
		/// <summary>
		/// Per-series override; while null, the lineAspect getter falls back to the plot config.
		/// </summary>
		private GrapeCity.DataVisualization.Options.LineAspect? _lineAspect;
		/// <summary>
		/// One entry per connected run of points, rebuilt wholesale in LayoutPointViews.
		/// </summary>
		private List<ChartSegment> _segments;
		/// <summary>
		/// Bound to CreateSegmentPoints in the constructor and handed to every segment builder.
		/// </summary>
		private CurveSegmentFactory<ISymbolPointView, ISegmentProvider> _segmentFactory;

		/// <summary>
		/// The setter takes a non-nullable value, so once it is set the series cannot fall back to
		/// the plot config again through this property.
		/// </summary>
		public GrapeCity.DataVisualization.Options.LineAspect lineAspect { get { 
				return (_lineAspect == null) ? GetDefinition()._plotConfigOption.lineAspect : _lineAspect.Value; } set { 
				_lineAspect = value; 
	} }

		public override IInterfaceQuery queryInterface(string name) {
			// The name is compared against an encoded resource string; any other name defers to
			// the base lookup.
			return (name == TextResources.DecodeText("䎃䍈", 60094)) ? _elements : base.queryInterface(name);
		}

		public void Draw(IRenderSurface surface, IRenderState state) {
			_drawSeriesShape(surface, state);
		}

		public bool _contains(IPoint point) {
			return _seriesShapeContains(point);
		}

		/// <summary>
		/// The result comes from a loader constant and does not depend on series state.
		/// </summary>
		public bool _cutOff() {
			return ChartDataLoader.GetIntValue(0) != 0;
		}

		/// <summary>
		/// Collects one PolylineShape per curve segment across all segments, using that curve's
		/// points and stroke width.
		/// </summary>
		public override List<IShape> _shapes() {
			List<IShape> shapes = new List<IShape>();
			CurveSegmentVisitor<ICurveSegmentView, IContainmentState> collect = null;
			for (var index = ChartDataLoader.GetIntValue(0); index < _segments.Count; index ++) {
				ChartSegment segment = _segments[index];
				// The visitor is built once, on the first segment, and reused for the rest.
				collect = collect ?? new CurveSegmentVisitor<ICurveSegmentView, IContainmentState>((curve, position, state) => {
					List<IPoint> points = (curve as ISegmentProvider)._getPoints();
					var width = curve._getStyle().strokeWidth;
					shapes.Push(new PolylineShape(points, width));
				});
				((ICurveSeriesView)segment)._traverseCurveSegment(collect, null);
			}

			return shapes;
		}

		/// <summary>
		/// _lineAspect starts null so the plot config's aspect applies, and _segments starts empty
		/// until the first layout.
		/// </summary>
		public LineSeries(ICartesianGroupView groupView, ICartesianSeriesDataModel dataModel) : base(groupView, dataModel) {
			_lineAspect = null;
			_elements = new ElementCollection(this);
			_segments = new List<ChartSegment>();
			_segmentFactory = CreateSegmentPoints;
		}

		/// <summary>
		/// The index passed to each new point view is the count of cartesian point views the series
		/// already holds.
		/// </summary>
		protected override ISymbolPointView CreatePointView(ICartesianSeriesView series, ICartesianPointDataModel model) {
			GrapeCity.DataVisualization.Options.AxisMode axisMode = GetAxisMode();
			// Axis mode 0 gives bar points, the mode equal to loader value 1 gives pie-sector
			// points, and any other mode gives data-label points.
			if ((int)axisMode == 0) {
				return new BarSeriesPoint(series, model, series._getCartesianPointViews().Count, null);
			}

			if ((int)axisMode == ChartDataLoader.GetIntValue(1)) {
				return new PieSectorPoint(series, model, series._getCartesianPointViews().Count, null);
			}

			return new DataLabelPointView(series, model, series._getCartesianPointViews().Count, null);
		}

		/// <summary>
		/// The base layout must run first so that the viewport point views and scales are current
		/// before CreateSegments reads their coordinates.
		/// </summary>
		protected override void LayoutPointViews(IRenderSurface surface, IRectangle rectangle, IRenderState state) {
			base.LayoutPointViews(surface, rectangle, state);
			var pointViews = _viewportPointViews().asArray<ISymbolPointView>();
			_segments = CreateSegments(pointViews);
		}

		/// <summary>
		/// Sets the stroke in layers, each later step overriding an earlier one: palette default,
		/// then series color, then gradient, then plot color policy.
		/// </summary>
		protected override void _applyItemSelector(IStyle2 style) {
			ICartesianGroupView groupView = Owner;
			IColor defaultColor = GetDefinition()._getPaletteColorProvider()._defaultColor();
			ICartesianSeriesDataModel dataModel = _getCartesianSeriesDataModel();
			if (defaultColor != null) {
				style.stroke = defaultColor;
			}

			var seriesColor = color;
			if (seriesColor != null) {
				style.stroke = seriesColor;
			}

			// With a gradient scale, the y range is scanned over all point views, skipping null or
			// NaN upperY values, starting from loader seed bounds.
			if (dataModel._getGradientColorScale() != null) {
				var max = ChartDataLoader.GetDoubleValue(33);
				var min = ChartDataLoader.GetDoubleValue(39);
				foreach (var pointView in GetPointViews()) {
					if (pointView != null) {
						var scaleValue = groupView._getYScaleValue(pointView);
						var upper = scaleValue.upperY;
						if (upper != null) {
							// Example: upperY values 3, 8 and NaN leave max at 8 and min at 3,
							// unless the seeds already lie beyond them.
							if (!DoubleHelper.isNaN(scaleValue.upperY)) {
								upper = scaleValue.upperY;
								var bound = max;
								if (upper > bound) {
									upper = scaleValue.upperY;
									max = upper.Value;
								}

								upper = scaleValue.upperY;
								bound = min;
								if (upper < bound) {
									upper = scaleValue.upperY;
									min = upper.Value;
								}
							}
						}
					}
				}

				// The gradient angle is a loader constant, and the color stops span the scanned
				// min to max.
				style.stroke = LinearGradient._fromDegree(ChartDataLoader.GetDoubleValue(19), dataModel._getGradientColorScale()._calculateColorStopsOfRange(min, max));
			}

			var plotView = _getPlotView();
			// The color policy is resolved from the plot's plugin options and collection, and it
			// wins whenever it yields a color.
			var colorBuilder = PlotColorPolicyRegistry._defaultBuilders()._plotColorPolicy(plotView, plotView._getDefinition()._plotConfigOption.plugins, plotView._getDefinition()._pluginCollection);
			if (colorBuilder != null) {
				var builtColor = colorBuilder._buildColor(this);
				if (builtColor != null) {
					style.stroke = builtColor;
				}
			}
		}

		/// <summary>
		/// Wrapping the flush in a begin/restore transform pair keeps transforms set by the
		/// elements from leaking into later drawing.
		/// </summary>
		protected override void RenderContent(IRenderSurface surface, IRenderState state) {
			surface.beginTransform();
			_elements._flush(surface, state);
			surface.restoreTransform();
		}

		/// <summary>
		/// Only answers at this series' z-level. The cheap bounding-rectangle test comes before the
		/// exact shape test.
		/// </summary>
		public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate) {
			if (_zLevel != zLevel) {
				return null;
			}

			var rectangle = _rectangle();
			if (rectangle != null) {
				if (rectangle.contains(point)) {
					if (_contains(point)) {
						// The element type comes from a loader constant.
						var info = new PlotElementInfo(point, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(26), null);
						if (predicate != null) {
							// A predicate rejection returns null directly and does not fall
							// through to the base hit test.
							if (!predicate.predicate(info)) {
								return null;
							}
						}

						return info;
					}
				}
			}

			// Reached when the rectangle is missing or the point misses the series shape.
			return base._hitTest(point, zLevel, predicate);
		}

		/// <summary>
		/// Splits point views into runs that _getConnectedStatus treats as continuous. Example:
		/// with A–B connected, B–C not, and C–D connected, the result is [[A,B],[C,D]].
		/// </summary>
		private List<List<ISymbolPointView>> GroupPoints(List<ISymbolPointView> pointViews) {
			if (pointViews.Count <= ChartDataLoader.GetIntValue(0)) {
				return new List<List<ISymbolPointView>>();
			}

			// Works on a copy so that the closing point appended below does not change the
			// caller's list.
			pointViews = pointViews.slice();
			if (IsClosedCurve()) {
				// A closed curve repeats its first point at the end so that the last run returns
				// to the start.
				pointViews.Push(pointViews.Get(ChartDataLoader.GetIntValue(0)));
			}

			var groups = new List<List<ISymbolPointView>>();
			var count = pointViews.Count;
			var groupIndex = ChartDataLoader.GetIntValue(0);
			var index = ChartDataLoader.GetIntValue(0);
			ISymbolPointView next = default(ISymbolPointView);
			for (; index < count; index ++) {
				var pointView = pointViews.Get(index);
				var xValue = _getCartesianGroupView()._getXScaleValue(pointView);
				if (xValue != null) {
					var filteredType = pointView._dataScaleFilteredType;
					// Points with no x value, or filtered with the loader's type value 3, are
					// skipped without breaking the current run.
					if ((int)filteredType.GetValueOrDefault() != ChartDataLoader.GetIntValue(3)) {
						// Groups are created only when a point is added, so a break followed by
						// skipped points never leaves an empty group.
						if (groups.Count == groupIndex) {
							groups.Push(new List<ISymbolPointView>());
						}

						groups.Get(groupIndex).Push(pointView);
						// The connection is checked against the next raw point, even if that point
						// will itself be skipped.
						if (index < count - ChartDataLoader.GetIntValue(1)) {
							next = pointViews.Get(index + ChartDataLoader.GetIntValue(1));
							if (!_getConnectedStatus(pointView, next)) {
								groupIndex ++;
							}
						}
					}
				}
			}

			return groups;
		}

		/// <summary>
		/// Returns null when upperY is null or NaN; CreateSegments then leaves that point out of
		/// the segment.
		/// </summary>
		private IPoint GetCoordinate(ISymbolPointView pointView) {
			ICartesianGroupView groupView = _getCartesianGroupView();
			var xValue = groupView._getXScaleValue(pointView);
			var yValue = groupView._getYScaleValue(pointView);
			var upper = yValue.upperY;
			if (upper != null) {
				if (!DoubleHelper.isNaN(yValue.upperY)) {
					return groupView._getDataPointAxisValue(xValue, yValue.upperY);
				}
			}

			return null;
		}

		private bool IsCategoryXEncoding() {
			return _getCartesianGroupView()._getCartesianGroupDataModel()._xEncodingDefinition() is ICategoryEncoding;
		}

		/// <summary>
		/// Closed only when the axis mode exceeds the loader threshold, x uses category encoding,
		/// the plot is not stacked, and a point view can be appended.
		/// </summary>
		private bool IsClosedCurve() {
			var plotView = Owner._getCartesianPlotView();
			GrapeCity.DataVisualization.Options.AxisMode axisMode = GetAxisMode();
			bool categoryEncoding = IsCategoryXEncoding();
			if ((int)axisMode > ChartDataLoader.GetIntValue(0) && categoryEncoding) {
				if (!plotView._isStack()) {
					if (_canAppendPointView()) {
						return ChartDataLoader.GetIntValue(1) != 0;
					}
				}
			}

			// This is the same result as the closed case would give if any of those conditions
			// failed.
			return ChartDataLoader.GetIntValue(0) != 0;
		}

		public ITooltipContentHost queryRelatedTooltipViewModel(double x, double y) {
			return contains(new Point2D(x, y)) ? this : null;
		}

		public bool contains(IPoint point) {
			return _contains(point);
		}

		public TooltipContent _tooltipContent() {
			return null;
		}

		/// <summary>
		/// Flattens every curve segment into one list, then walks it while offset tracks the point
		/// index at which the current segment begins.
		/// </summary>
		public ISegmentView _findSegment(IPoint point) {
			var segments = new List<ISegmentProvider>();
			double offset = ChartDataLoader.GetDoubleValue(0);
			CurveSegmentVisitor<ICurveSegmentView, IContainmentState> collect = null;
			for (var index = ChartDataLoader.GetIntValue(0); index < _segments.Count; index ++) {
				ChartSegment segment = _segments[index];
				collect = collect ?? new CurveSegmentVisitor<ICurveSegmentView, IContainmentState>((curve, position, state) => {
					segments.Push(curve as ISegmentProvider);
				});
				((ICurveSeriesView)segment)._traverseCurveSegment(collect, null);
			}

			for (var index = ChartDataLoader.GetIntValue(0); index < segments.Count; index ++) {
				double hit = segments[index]._hittest(point);
				// A hit result equal to loader value 26 is treated as a miss. The segment's length
				// is added to offset, plus an extra loader step when the next segment does not
				// touch it end to end.
				if (hit == ChartDataLoader.GetDoubleValue(26)) {
					offset += segments[index]._segmentLength;
					if (index + ChartDataLoader.GetIntValue(1) < segments.Count) {
						if (!AreSegmentsJoined(segments[index], segments[index + ChartDataLoader.GetIntValue(1)])) {
							offset += ChartDataLoader.GetDoubleValue(1);
						}
					}
				} else {
					var pointViews = _viewportPointViews();
					// The start point is at offset plus the hit position. The end is the following
					// point, taken modulo the count so that it can wrap to the first point.
					var start = pointViews.Get(offset + hit);
					var end = pointViews.Get((offset + hit + ChartDataLoader.GetDoubleValue(1)) % pointViews.Count);
					return new AdjacentPair(start, end);
				}
			}

			return null;
		}

		public List<ISymbolPointView> _getSymbolCartesianPointViews() {
			return GetPointViews();
		}

		public double _getSeriesSegmentLength() {
			return _segments.Count;
		}

		/// <summary>
		/// Visits each segment with its index and stops after a visit that sets _cancel on a
		/// non-null context.
		/// </summary>
		public void _traverseSeriesSegment<TContext>(SeriesSegmentVisitor<ChartSegment, TContext> visitor, TContext context)
			where TContext : IEventState {
			for (var index = ChartDataLoader.GetIntValue(0); index < _segments.Count; index ++) {
				visitor(_segments[index], index, context);
				if (context != null) {
					if (context._cancel) {
						break;
					}
				}
			}
		}

		/// <summary>
		/// Adds each segment's curve length to context._index so that the positions the visitor
		/// sees run across the whole series. context is dereferenced immediately, so it must not be
		/// null here.
		/// </summary>
		public void _traverseCurveSegment<TContext>(CurveSegmentVisitor<ICurveSegmentView, TContext> visitor, TContext context)
			where TContext : IEventState {
			context._index = ChartDataLoader.GetDoubleValue(0);
			CurveSegmentVisitor<ICurveSegmentView, TContext> childVisitor = null;
			foreach (var segment in _segments) {
				// The wrapper reads the shared context's running _index at call time, not the
				// state argument.
				childVisitor = childVisitor ?? new CurveSegmentVisitor<ICurveSegmentView, TContext>((curve, position, state) => {
					visitor(curve, context._index + position, state);
				});
				((ICurveSeriesView)segment)._traverseCurveSegment(childVisitor, context);
				context._index = context._index + segment._getSeriesCurveSegmentLength();
				if (context._cancel) {
					break;
				}
			}
		}

		/// <summary>
		/// Order matters. The item-selector stroke comes first, then the series style. The fill is
		/// cleared so the line is not filled, and a fresh interaction style is built before the
		/// curves are drawn.
		/// </summary>
		public void _renderSeriesGraphicShape(IRenderSurface surface, IRenderState state, List<ICurveSegmentView> curves) {
			surface.beginTransform();
			_applyItemSelector(surface);
			ApplySeriesStyle(surface, state);
			surface.Fill = ChartColor.None();
			state._interactionStyle = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
			ApplyInteractionStyle(state._interactionStyle, state);
			foreach (var curve in curves) {
				curve._drawCurve(surface, state);
			}

			// Clearing the interaction style and restoring the transform stops them from affecting
			// whatever is drawn next with the same state and surface.
			state._interactionStyle = null;
			surface.restoreTransform();
		}

		/// <summary>
		/// Collects every curve across all segments, then renders them in one styled pass.
		/// </summary>
		public void _drawSeriesShape(IRenderSurface surface, IRenderState state) {
			var curves = new List<ICurveSegmentView>();
			CurveSegmentVisitor<ICurveSegmentView, IEventState> collect = null;
			for (var index = ChartDataLoader.GetIntValue(0); index < _segments.Count; index ++) {
				ChartSegment segment = _segments[index];
				collect = collect ?? new CurveSegmentVisitor<ICurveSegmentView, IEventState>((curve, position, context) => {
					curves.Push(curve);
				});
				((ICurveSeriesView)segment)._traverseCurveSegment(collect, null);
			}

			_renderSeriesGraphicShape(surface, state, curves);
		}

		public bool _seriesShapeContains(IPoint point) {
			ContainmentArgs args = new ContainmentArgs();
			this._traverseCurveSegment<IContainmentState>((curve, position, state) => {
				// Each visit first clears _cancel. The first curve that contains the point sets
				// _contained and cancels the rest of the walk.
				state._cancel = ChartDataLoader.GetIntValue(0) != 0;
				if (curve._contains(point)) {
					state._contained = ChartDataLoader.GetIntValue(1) != 0;
					state._cancel = ChartDataLoader.GetIntValue(1) != 0;
				}
			}, args);
			return args._contained;
		}

		/// <summary>
		/// Each group yields exactly one builder, even when none of its points has a coordinate and
		/// its placed-point list ends up empty.
		/// </summary>
		private List<ChartSegment> CreateSegments(List<ISymbolPointView> pointViews) {
			var segments = new List<ChartSegment>();
			var groups = GroupPoints(pointViews);
			for (var groupIndex = ChartDataLoader.GetIntValue(0); groupIndex < groups.Count; groupIndex ++) {
				var groupPoints = groups.Get(groupIndex).asArray<ISymbolPointView>();
				var placedPoints = new List<ISymbolPointView>();
				groupPoints.forEach(pointView => {
					var coordinate = GetCoordinate(pointView);
					if (coordinate != null)
					{
						// The coordinate is stored on the point view before the builder reads it.
						pointView._setCoordinateValue(coordinate);
						placedPoints.Push(pointView);
					}
				});
				var builder = new StyledSegmentBuilder<ICurveSeriesShapeView, ISymbolPointView, ISegmentProvider>(this, placedPoints, _segmentFactory);
				segments.Push(builder);
			}

			return segments;
		}

		/// <summary>
		/// Style options are layered onto one style. Selected or unselected layers apply only when
		/// the plot area has a selection, and the hover layer is applied last.
		/// </summary>
		private void ApplyInteractionStyle(IStyle2 style, IRenderState state) {
			if (state.hasSelectionInPlotArea) {
				if (!_isSelected()) {
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._getDvConfigOption().unselectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.unselectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, InternalUnselectedStyle());
				} else {
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._getDvConfigOption().selectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.selectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, InternalSelectedStyle());
					// A selection style supplied through the API is applied after the built-in
					// selected styles.
					if (state.apiSelectedStyle != null) {
						ChartOptionConverter._applyDataPointStyleOption(style, state.apiSelectedStyle);
					}
				}
			}

			if (_isHover()) {
				ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.hoverStyle);
			}
		}

		/// <summary>
		/// Segments count as joined when either one's start exactly equals the other's end, using X
		/// and Y equality with no tolerance.
		/// </summary>
		private bool AreSegmentsJoined(IPathMetrics first, IPathMetrics second) {
			IPoint firstStart = first._getShapePoint(ChartDataLoader.GetDoubleValue(0));
			IPoint firstEnd = first._getShapePoint(first._pointsLength - ChartDataLoader.GetDoubleValue(1));
			IPoint secondStart = second._getShapePoint(ChartDataLoader.GetDoubleValue(0));
			IPoint secondEnd = second._getShapePoint(second._pointsLength - ChartDataLoader.GetDoubleValue(1));
			// Any missing endpoint gives the same result as no matching endpoints.
			if (firstStart == null || firstEnd == null || secondStart == null || secondEnd == null) {
				return ChartDataLoader.GetIntValue(0) != 0;
			}

			if (firstStart.X == secondEnd.X && firstStart.Y == secondEnd.Y) {
				return ChartDataLoader.GetIntValue(1) != 0;
			}

			if (secondStart.X == firstEnd.X && secondStart.Y == firstEnd.Y) {
				return ChartDataLoader.GetIntValue(1) != 0;
			}

			return ChartDataLoader.GetIntValue(0) != 0;
		}

		/// <summary>
		/// Aspect 0 gives polyline points, and the aspects equal to loader values 1 and 27 give
		/// curve and spline points. Any other aspect gives aspect-line points in axis mode 0 and
		/// tension-line points, centered on the group, in other modes.
		/// </summary>
		private ISegmentProvider CreateSegmentPoints(ICurveSeriesView curve, List<ISymbolPointView> pointViews, IStyle2 style) {
			GrapeCity.DataVisualization.Options.LineAspect aspect = lineAspect;
			GrapeCity.DataVisualization.Options.AxisMode axisMode = GetAxisMode();
			bool swapped = IsAxesSwapped();
			if ((int)aspect == 0) {
				return new PolylinePoints<ISymbolPointView>(curve, pointViews, style);
			}

			if ((int)aspect == ChartDataLoader.GetIntValue(1)) {
				return new CurvePoints<ISymbolPointView>(curve, pointViews, style);
			}

			if ((int)aspect == ChartDataLoader.GetIntValue(27)) {
				return new SplinePoints<ISymbolPointView>(curve, pointViews, style);
			}

			if ((int)axisMode == 0) {
				return new AspectLinePoints<ISymbolPointView>(curve, pointViews, style, aspect, swapped);
			}

			double centerX = _getCartesianGroupView().CenterX();
			double centerY = _getCartesianGroupView().CenterY();
			return new TensionLinePoints<ISymbolPointView>(curve, pointViews, style, aspect, swapped, centerX, centerY);
		}
	}
}
