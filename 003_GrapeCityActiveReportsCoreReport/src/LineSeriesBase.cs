/*
 * Draws a line series as one or more connected segments of point views, and answers hit tests and
 * containment checks against the drawn curves. During layout, the unfiltered points are split into
 * runs by ShouldConnect, and each run becomes a ChartSegment built through the shared segment
 * factory. That factory's provider type follows the current line aspect. Rendering and hit testing
 * both walk the segments list from the last layout, so LayoutPointViews must run before them.
 * Rendering gathers the curves of every segment and draws them under one stroke style built from
 * defaults, palette, series color, an optional gradient and the selection or hover state.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  internal abstract class LineSeriesBase<TPlotView, TPointView, TSeriesModel> : ParallelSeriesBase<TPlotView, TPointView, TSeriesModel>, IConnectingSeriesView, IParallelSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, ICurveSeriesShapeView, ISeriesShapeView, ILineAspectHolder, IStyledPoint where TPlotView : IParallelPlotView where TPointView : IParallelPointView, ICurvePointView where TSeriesModel : IParallelSeriesDataModel {
    /// <summary>
    /// Set only through the lineAspect setter; while it has no value, the aspect comes from the
    /// plot configuration.
    /// </summary>
    private Nullable<GrapeCity.DataVisualization.Options.LineAspect> lineAspectOverride;
    /// <summary>
    /// Rebuilt on every layout; read by rendering, hit testing and both traversals.
    /// </summary>
    private List<ChartSegment> segments;
    private CurveSegmentFactory<TPointView, ISegmentProvider> segmentFactory;
    public LineSeriesBase(TPlotView plotView, TSeriesModel seriesModel) : base(plotView, seriesModel) {
      lineAspectOverride = default(Nullable<GrapeCity.DataVisualization.Options.LineAspect>);
      segments = new List<ChartSegment>();
      // CreateSegmentFactory is virtual and runs from this constructor, so an override executes
      // before any derived constructor body.
      segmentFactory = CreateSegmentFactory();
    }
    protected virtual CurveSegmentFactory<TPointView, ISegmentProvider> CreateSegmentFactory() {
      // The provider delegate reads lineAspect each time it is invoked, so a later aspect change
      // affects segments built after it.
      return new CurveSegmentFactory<TPointView, ISegmentProvider>(CreateSegmentProvider);
    }
    protected virtual ChartSegment CreateSegment(List<TPointView> points, CurveSegmentFactory<TPointView, ISegmentProvider> factory) {
      return new StyledSegmentBuilder<ICurveSeriesShapeView, TPointView, ISegmentProvider>(this, points, factory);
    }
    protected IStyle2 GetDefaultLineStyle() {
      return BorderStyles._defaultLineStyle();
    }
    protected override void LayoutPointViews(IRenderSurface surface, IRectangle rectangle, IRenderState state) {
      base.LayoutPointViews(surface, rectangle, state);
      // Replaced before grouping, so segments from an earlier layout never survive, even when
      // there are no points.
      segments = new List<ChartSegment>();
      // Filtered points are dropped first, so they neither draw nor break a run; their neighbours
      // are compared directly in ShouldConnect.
      List<TPointView> points = ArrayExtensions.filter<TPointView>(GetPointViews(), point => !point._isFiltered());
      List<List<TPointView>> groups = SplitIntoGroups(points);
      if (groups.Count <= 0) {
        return;
      }
      // One segment per run, in point order.
      foreach (List<TPointView> group in groups) {
        ArrayExtensions.Push(segments, new ChartSegment[1] {
          CreateSegment(group, segmentFactory)
        });
      }
    }
    protected override void RenderContent(IRenderSurface surface, IRenderState state) {
      _drawSeriesShape(surface, state);
    }

    /// <summary>
    /// Splits the points into consecutive runs and starts a new run after any adjacent pair that
    /// ShouldConnect rejects. For points A, B, C, D where only B to C is rejected, the result is
    /// [[A, B], [C, D]]; a single point yields one run holding it.
    /// </summary>
    protected List<List<TPointView>> SplitIntoGroups(List<TPointView> points) {
      if (points.Count == 0) {
        return new List<List<TPointView>>();
      }
      List<List<TPointView>> groups = new List<List<TPointView>>();
      int count = points.Count;
      int groupIndex = 0;
      for (int index = 0; index < count; index += 1) {
        TPointView current = ArrayExtensions.Get(points, index);
        // A run list is created only when groupIndex moves past the last one, so no empty run is
        // ever added.
        if (groups.Count == groupIndex) {
          ArrayExtensions.Push(groups, new List<TPointView>[1] {
            new List<TPointView>()
          });
        }
        ArrayExtensions.Push(ArrayExtensions.Get(groups, groupIndex), new TPointView[1] {
          current
        });
        // The last point has no successor to compare.
        if (index >= count - 1) {
          continue;
        }
        TPointView next = ArrayExtensions.Get(points, index + 1);
        if (!ShouldConnect(current, next)) {
          groupIndex += 1;
        }
      }
      return groups;
    }
    /// <summary>
    /// Decides whether two neighbouring points are joined by a line, based on the series' null and
    /// NaN modes.
    /// </summary>
    protected bool ShouldConnect(TPointView current, TPointView next) {
      ShowNulls showNulls = GetShowNulls();
      ShowNulls showNaNs = GetShowNaNs();
      // With both modes non-zero, every pair is joined.
      if ((int)showNulls != 0 && (int)showNaNs != 0) {
        return true;
      }
      if ((int)showNulls == 0) {
        // When the null mode is 0, a missing value on either side breaks the line.
        if (!current._getValue()._value().HasValue || !next._getValue()._value().HasValue) {
          return false;
        }
        // Non-consecutive category indices are still accepted when next is, by reference, the
        // category directly after current in the plot's category array; otherwise the line breaks.
        if (current._getCategoryValue()._getIndex() + 1 != next._getCategoryValue()._getIndex()) {
          TPlotView owner = Owner;
          ICategoryValue[] categories = owner._getParallelPlotDataModel()._getCategoryValues();
          int position = ArrayExtensions.indexOf<ICategoryValue>(categories, current._getCategoryValue());
          if ((object)ArrayExtensions.Get(categories, position + 1) != (object)next._getCategoryValue()) {
            return false;
          }
        }
      }
      // When the NaN mode is 0, a NaN on either side breaks the line; this check also runs after
      // the null checks have passed.
      if ((int)showNaNs == 0) {
        return !DoubleHelper.isNaN(current._getValue()._value()) && !DoubleHelper.isNaN(next._getValue()._value());
      }
      return true;
    }
    protected void ApplyStrokeStyle(IStyle2 target, IStyle2 source) {
      StyleBuilder._applyStrokeStyle(target, source);
    }
    protected override void ApplyDefaultStyles(IStyle2 style) {
      StyleBuilder._applyStyle(style, GetDefaultLineStyle());
    }
    protected override void ApplyCustomStyles(IStyle2 style) {
      // Stroke precedence: the palette default, then the explicit series color, then a gradient
      // when the model has a color scale; each later source overwrites the earlier one.
      IColor paletteColor = GetDefinition()._getPaletteColorProvider()._defaultColor();
      if (paletteColor != null) {
        style.stroke = paletteColor;
      }
      IColor seriesColor = color;
      if (seriesColor != null) {
        style.stroke = seriesColor;
      }
      TSeriesModel model = this.model;
      IColorScale colorScale = model._getGradientColorScale();
      if (colorScale == null) {
        return;
      }
      // The range starts from these loader values and is then widened by each non-null, non-NaN
      // point value.
      double max = ChartDataLoader.GetDoubleValue(33);
      double min = ChartDataLoader.GetDoubleValue(39);
      foreach (TPointView point in GetPointViews()) {
        double? value = point._getValue()._value();
        if (value.HasValue && !DoubleHelper.isNaN(value)) {
          if (value.Value > max) {
            max = value.Value;
          }
          if (value.Value < min) {
            min = value.Value;
          }
        }
      }
      // Gradient color stops are computed over the resulting min to max range.
      style.stroke = LinearGradient._fromDegree(ChartDataLoader.GetDoubleValue(19), colorScale._calculateColorStopsOfRange(min, max));
    }
    /// <summary>
    /// Returns null for other z levels. A hit on the drawn shape returns series-level info, or null
    /// if the predicate rejects it, without trying the base test; otherwise the base hit test
    /// decides.
    /// </summary>
    public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate) {
      if (_zLevel != zLevel) {
        return null;
      }
      IRectangle rectangle = _rectangle();
      if (rectangle != null && rectangle.contains(point) && _seriesShapeContains(point)) {
        PlotElementInfo info = new PlotElementInfo(point, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(26), null);
        if (predicate != null && !predicate.predicate(info)) {
          return null;
        }
        return info;
      }
      return base._hitTest(point, zLevel, predicate);
    }
    /// <summary>
    /// Collects the curves from every segment in order, then draws them together so the series
    /// style is applied once.
    /// </summary>
    public void _renderConnectingLines(IRenderSurface surface, IRenderState state, List<ChartSegment> lineSegments) {
      List<ICurveSegmentView> curves = new List<ICurveSegmentView>();
      CurveSegmentVisitor<ICurveSegmentView, IEventState> collector = (curve, offset, eventState) => {
        ArrayExtensions.Push(curves, new ICurveSegmentView[1] {
          curve
        });
      };
      for (int index = 0; index < lineSegments.Count; index += 1) {
        ((ICurveSeriesView)ArrayExtensions.Get(lineSegments, index))._traverseCurveSegment<IEventState>(collector, null);
      }
      _renderSeriesGraphicShape(surface, state, curves);
    }
    public double _getSeriesSegmentLength() {
      // Returns the number of segments from the last layout, as a double.
      return segments.Count;
    }
    /// <summary>
    /// Visits segments in order with their index; when the context is non-null and the visitor sets
    /// its _cancel flag, the walk stops after that segment.
    /// </summary>
    public void _traverseSeriesSegment<TContext>(SeriesSegmentVisitor<ChartSegment, TContext> visitor, TContext context) where TContext : IEventState {
      int index = 0;
      while (index < segments.Count) {
        visitor(ArrayExtensions.Get(segments, index), index, context);
        if (null != context) {
          if (context._cancel) {
            break;
          }
        }
        index += 1;
      }
    }
    /// <summary>
    /// Reading falls back to the plot configuration until a value is assigned here.
    /// </summary>
    public GrapeCity.DataVisualization.Options.LineAspect lineAspect {
      get {
        if (!lineAspectOverride.HasValue) {
          return GetDefinition()._plotConfigOption.lineAspect;
        }
        return lineAspectOverride.Value;
      }
      set {
        lineAspectOverride = value;
      }
    }
    public void _traverseCurveSegment<TContext>(CurveSegmentVisitor<ICurveSegmentView, TContext> visitor, TContext context) where TContext : IEventState {
      // context._index holds the running curve count, so the offsets passed to the visitor are
      // series-wide: if the first segment has 3 curves, offset 0 in the second segment reaches the
      // visitor as 3.
      context._index = 0;
      CurveSegmentVisitor<ICurveSegmentView, TContext> forward = (curve, offset, state) => {
        visitor(curve, context._index + offset, state);
      };
      foreach (ChartSegment segment in segments) {
        ((ICurveSeriesView)segment)._traverseCurveSegment<TContext>(forward, context);
        context._index = context._index + segment._getSeriesCurveSegmentLength();
        // Here, cancellation is checked only between segments.
        if (context._cancel) {
          break;
        }
      }
    }
    public void _renderSeriesGraphicShape(IRenderSurface surface, IRenderState state, List<ICurveSegmentView> curves) {
      // Style and transform changes stay scoped by this begin and restore pair.
      surface.beginTransform();
      StyleBuilder._clearStyle(surface);
      // Default, custom and series styles are layered in turn onto the cleared surface, so later
      // ones apply over earlier ones.
      ApplyDefaultStyles(surface);
      ApplyCustomStyles(surface);
      ApplySeriesStyles(surface);
      // A fresh interaction style is placed on the state while the curves draw, then cleared so it
      // does not carry over to other elements.
      state._interactionStyle = StyleBuilder._buildStyle(default(Nullable<double>), null, default(Nullable<double>), null, default(Nullable<double>), null, default(Nullable<bool>));
      ApplyInteractionStyle(state._interactionStyle, state);
      for (int index = 0; index < curves.Count; index += 1) {
        ArrayExtensions.Get(curves, index)._drawCurve(surface, state);
      }
      state._interactionStyle = null;
      surface.restoreTransform();
    }
    public void _drawSeriesShape(IRenderSurface surface, IRenderState state) {
      _renderConnectingLines(surface, state, segments);
    }
    public bool _seriesShapeContains(IPoint point) {
      ContainmentArgs args = new ContainmentArgs();
      _traverseCurveSegment<IContainmentState>((curve, offset, state) => {
        // Reset on each curve, then set when a curve contains the point, so the search ends at the
        // first hit.
        state._cancel = false;
        if (curve._contains(point)) {
          state._contained = true;
          state._cancel = true;
        }
      }, args);
      return args._contained;
    }
    private void ApplyInteractionStyle(IStyle2 style, IRenderState state) {
      // Selection styles apply only when something in the plot area is selected. Selected points
      // get the chart, plot and internal styles, then any API style; unselected points get the
      // first three unselected styles.
      if (state.hasSelectionInPlotArea) {
        if (_isSelected()) {
          ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._getDvConfigOption().selectedStyle);
          ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.selectedStyle);
          ChartOptionConverter._applyDataPointStyleOption(style, InternalSelectedStyle());
          if (state.apiSelectedStyle != null) {
            ChartOptionConverter._applyDataPointStyleOption(style, state.apiSelectedStyle);
          }
        } else {
          ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._getDvConfigOption().unselectedStyle);
          ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.unselectedStyle);
          ChartOptionConverter._applyDataPointStyleOption(style, InternalUnselectedStyle());
        }
      }
      // Hover style is applied last, after any selection style.
      if (_isHover()) {
        ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.hoverStyle);
      }
    }
    /// <summary>
    /// Chooses the point provider by lineAspect: 0 gives a polyline, 1 a curve, the loader's value
    /// a spline, and any other aspect goes to AspectLinePoints together with the plot's swapAxes
    /// flag.
    /// </summary>
    private ISegmentProvider CreateSegmentProvider(ICurveSeriesView view, List<TPointView> points, IStyle2 style) {
      GrapeCity.DataVisualization.Options.LineAspect aspect = lineAspect;
      if ((int)aspect == 0) {
        return new PolylinePoints<TPointView>(view, points, style);
      }
      if ((int)aspect == 1) {
        return new CurvePoints<TPointView>(view, points, style);
      }
      if ((int)aspect == ChartDataLoader.GetIntValue(27)) {
        return new SplinePoints<TPointView>(view, points, style);
      }
      bool swapAxes = _getPlotView()._getDefinition()._plotConfigOption.swapAxes;
      return new AspectLinePoints<TPointView>(view, points, style, aspect, swapAxes);
    }
  }
}
