/*
 * Turns a chart series into filled area shapes. After the base class lays out the point views,
 * LayoutPointViews takes the points in the viewport and splits them into connected runs. For each
 * run it computes upper and lower positions, closes the run against the owner's baseline when no
 * lower values exist, and wraps the result in an IntersectingAreaSeries whose pieces come from the
 * shared segment builder. Drawing, hit testing, containment and shape export all walk those
 * pieces, so they see nothing until a layout has filled _areaSegments. Styling layers the
 * definition, plot, series and internal styles, then may replace the fill with a gradient or a
 * plugin color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.TypeScript;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The owner passed in supplies the baseline, the y and vertical axis views and the plot
    /// context used during layout, gradient styling and hit testing.
    /// </summary>
    class AreaSeries : CartesianSeriesView2<ICartesianBaseLineOwner, ISymbolPointView>, IAreaSeriesView, ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IAreaSeriesShapeView, ISeriesShapeView, IDrawable, ILineAspectHolder, IStyledPoint, ITooltipProvider, ITooltipContentHost
    {
        /// <summary>
        /// Holds this series as its only drawable. RenderContent flushes it, and queryInterface
        /// returns it for the name "symbols".
        /// </summary>
        readonly ElementCollection _symbols;
        /// <summary>
        /// Null means no explicit value has been set, and the lineAspect getter then falls back to
        /// the plot configuration's lineAspect.
        /// </summary>
        LineAspect? _lineAspect = default(LineAspect?);
        /// <summary>
        /// Rebuilt on every layout, with one entry per connected run of points. Every piece
        /// traversal, draw and containment test reads it, and it starts out empty.
        /// </summary>
        List<IAreaSeries> _areaSegments;
        /// <summary>
        /// Created on first use by _getAreaShapeSegmentedLineBuilder and never reset in this class.
        /// It therefore keeps the line aspect, axis swap and center that were in effect at that
        /// first call.
        /// </summary>
        IAreaShapeLineBuilder _lineBuilder;
        /// <summary>
        /// One builder is shared by all segments, and it creates each area piece through
        /// CreateAreaPiece.
        /// </summary>
        readonly AreaSegmentBuilder<IAreaSeries, IPosition, IAreaPieceView> _segmentBuilder;
        public AreaSeries(ICartesianBaseLineOwner owner, ICartesianSeriesDataModel dataModel) : base(owner, dataModel)
        {
            _symbols = new ElementCollection(new IDrawable[] { this });
            _areaSegments = new List<IAreaSeries>();
            _lineBuilder = null;
            // Only a delegate to CreateAreaPiece is captured here. The line builder that pieces
            // need is resolved later, when the first piece is created.
            _segmentBuilder = CreateSegmentBuilder();
        }
        protected override ISymbolPointView CreatePointView(ICartesianSeriesView seriesView, ICartesianPointDataModel dataModel)
        {
            // The point view type follows the axis mode. The number of cartesian point views the
            // series view already holds is passed as the new view's index.
            AxisMode axisMode = GetAxisMode();
            if (axisMode == AxisMode.Cartesian)
            {
                return new BarSeriesPoint(seriesView, dataModel, seriesView._getCartesianPointViews().Count, null);
            }
            else if (axisMode == AxisMode.Radial)
            {
                return new PieSectorPoint(seriesView, dataModel, seriesView._getCartesianPointViews().Count, null);
            }
            // Any axis mode other than Cartesian or Radial gets a DataLabelPointView.
            return new DataLabelPointView(seriesView, dataModel, seriesView._getCartesianPointViews().Count, null);
        }
        public LineAspect lineAspect
        {
            get
            {
                // Without an explicit value, the result follows the current plot configuration on
                // every read rather than being copied at construction.
                if (!_lineAspect.HasValue)
                {
                    return GetDefinition()._plotConfigOption.lineAspect;
                }
                return _lineAspect.Value;
            }
            set
            {
                _lineAspect = new LineAspect?(value);
            }
        }
        public override IInterfaceQuery queryInterface(string name)
        {
            // This lookup must precede the base query so that "symbols" resolves to this series'
            // own collection.
            if (name == "symbols")
            {
                return _symbols;
            }
            return base.queryInterface(name);
        }
        public void Draw(IRenderSurface surface, IRenderState state)
        {
            _drawSeriesShape(surface, state);
        }
        public bool _contains(IPoint point)
        {
            return _seriesShapeContains(point);
        }
        public bool _cutOff()
        {
            // This series never reports itself as cut off.
            return false;
        }
        public override List<IShape> _shapes()
        {
            List<IShape> shapes = new List<IShape>();
            // A null context is passed, so the traversal is never cancelled and every piece of
            // every segment contributes one polygon.
            _traverseAreaPiece<IEventState>(new AreaPieceVisitor<IAreaPieceView, IEventState>(delegate (IAreaPieceView piece, double index, IEventState context)
            {
                IPolylineShape shape = piece._toPolygonShape();
                shapes.Push(shape);
            }), null);
            return shapes;
        }
        protected override void LayoutPointViews(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            // The base layout must run first so the point views have scale values before the
            // segments read them. Skipping this step would leave _areaSegments from the previous
            // layout.
            base.LayoutPointViews(surface, rectangle, state);
            _areaSegments = BuildAreaSegments(_viewportPointViews(), Owner._getBaseLine());
        }
        /// <summary>
        /// Precedence runs from the palette default color, through the gradient or series color, to
        /// a plugin color, each later step overwriting fill (and stroke, except for the gradient).
        /// With a gradient, the stroke stays at the default color.
        /// </summary>
        protected override void _applyItemSelector(IStyle2 style)
        {
            ICartesianBaseLineOwner owner = Owner;
            IColor defaultColor = GetDefinition()._getPaletteColorProvider()._defaultColor();
            ICartesianSeriesDataModel dataModel = _getCartesianSeriesDataModel();
            if (defaultColor != null)
            {
                style.Fill = defaultColor;
                style.stroke = defaultColor;
            }
            if (dataModel._getGradientColorScale() != null)
            {
                // The scan starts at the opposite extremes, so any finite value replaces them. For
                // example, upper values 5 and 8 with lower values 0 and 2 yield min 0 and max 8.
                double maxValue = double.MinValue;
                double minValue = double.MaxValue;
                foreach (ISymbolPointView pointView in GetPointViews())
                {
                    if (pointView != null)
                    {
                        ItemView scaleValue = owner._getYScaleValue(pointView);
                        // Both the upper and lower values of each point count toward the range.
                        // Null or NaN values are skipped.
                        double? value = scaleValue.upperY;
                        if (value.HasValue && !DoubleHelper.isNaN(scaleValue.upperY))
                        {
                            value = scaleValue.upperY;
                            if (value.Value > maxValue)
                            {
                                value = scaleValue.upperY;
                                maxValue = value.Value;
                            }
                            value = scaleValue.upperY;
                            if (value.Value < minValue)
                            {
                                value = scaleValue.upperY;
                                minValue = value.Value;
                            }
                        }
                        value = scaleValue.lowerY;
                        if (value.HasValue && !DoubleHelper.isNaN(scaleValue.lowerY))
                        {
                            value = scaleValue.lowerY;
                            if (value.Value > maxValue)
                            {
                                value = scaleValue.lowerY;
                                maxValue = value.Value;
                            }
                            value = scaleValue.lowerY;
                            if (value.Value < minValue)
                            {
                                value = scaleValue.lowerY;
                                minValue = value.Value;
                            }
                        }
                    }
                }
                // The scanned range is widened to reach the axis bound or zero before the color
                // stops are computed, so the gradient spans the filled area down to its base.
                List<double> range = AdjustGradientRange(minValue, maxValue, Owner._yAxisView());
                double rangeStart = range.Get(0);
                double rangeEnd = range.Get(1);
                // A horizontal gradient (0 degrees) is built, with color stops from the scale
                // computed for the adjusted range.
                style.Fill = LinearGradient._fromDegree(0, dataModel._getGradientColorScale()._calculateColorStopsOfRange(rangeStart, rangeEnd));
            }
            else
            {
                IColor seriesColor = color;
                if (seriesColor != null)
                {
                    style.Fill = seriesColor;
                    style.stroke = seriesColor;
                }
            }
            IPlotViewBase plotView = _getPlotView();
            // The plugin color policy is looked up from the plot's plugin options and plugin
            // collection. A null builder or a null color leaves the colors chosen above in place.
            IPlotColorBuilder colorBuilder = PlotColorPolicyRegistry._defaultBuilders()._plotColorPolicy(plotView, plotView._getDefinition()._plotConfigOption.plugins, plotView._getDefinition()._pluginCollection);
            if (colorBuilder == null)
            {
                return;
            }
            IColor pluginColor = colorBuilder._buildColor(this);
            if (pluginColor == null)
            {
                return;
            }
            style.Fill = pluginColor;
            style.stroke = pluginColor;
        }
        /// <summary>
        /// Requires the y axis scale model to have both _minimum and _maximum, because reading
        /// .Value on an empty nullable throws. Only the first matching branch applies.
        /// </summary>
        List<double> AdjustGradientRange(double minValue, double maxValue, IAxisView axisView)
        {
            double axisMinimum, axisMaximum;
            double? limit = axisView._scaleModel._minimum;
            axisMinimum = limit.Value;
            limit = axisView._scaleModel._maximum;
            axisMaximum = limit.Value;
            // For example, with axis 0..20 and data 3..10, the first branch sets min to 0, giving
            // [0, 10]. With axis -10..0 and data -8..-2, the second branch sets max to 0, giving
            // [-8, 0].
            if (axisMinimum >= 0 && minValue > axisMinimum)
            {
                minValue = axisMinimum;
            }
            else if (axisMaximum <= 0 && maxValue < axisMaximum)
            {
                maxValue = axisMaximum;
            }
            else if (maxValue > 0 && minValue > 0)
            {
                minValue = 0;
            }
            else if (maxValue < 0 && minValue < 0)
            {
                maxValue = 0;
            }
            return new List<double> { minValue, maxValue };
        }
        /// <summary>
        /// Each call overwrites what the previous one set, so the order of precedence is: general
        /// style, then the plot's alt or normal data point style, then the series style, and the
        /// internal style last.
        /// </summary>
        protected override void ApplySeriesStyle(IStyle2 style, IRenderState state)
        {
            ChartOptionConverter._applyStyleOption(style, GetDefinition()._getDvConfigOption().style);
            // The alternate plot style replaces the normal one only when the render state asks for
            // it and the plot defines one. _renderSeriesGraphicShape sets that flag for pieces
            // with a negative range.
            if (state._altStyle && GetDefinition()._plotConfigOption.altStyle != null)
            {
                ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.altStyle);
            }
            else
            {
                ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.style);
            }
            ChartOptionConverter._applyDataPointStyleOption(style, _getCartesianSeriesDataModel()._seriesStyle());
            ChartOptionConverter._applyDataPointStyleOption(style, _internalStyle());
        }
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            // The flush is bracketed by a transform save and restore, so transforms applied while
            // drawing do not leak to later elements.
            surface.beginTransform();
            _symbols._flush(surface, state);
            surface.restoreTransform();
        }
        /// <summary>
        /// Looks in the reverse of ApplySeriesStyle's order, so the style that wins there also
        /// supplies the stroke width here. It returns null when no level sets strokeWidth.
        /// </summary>
        public IMargins _getStyleStrokeWidth()
        {
            IMarkerStyle style = _internalStyle();
            if (style != null)
            {
                if (style.strokeWidth != null)
                {
                    return style.strokeWidth;
                }
            }
            style = _getCartesianSeriesDataModel()._seriesStyle();
            if (style != null)
            {
                if (style.strokeWidth != null)
                {
                    return style.strokeWidth;
                }
            }
            style = GetDefinition()._plotConfigOption.style;
            if (style != null)
            {
                if (style.strokeWidth != null)
                {
                    return style.strokeWidth;
                }
            }
            return null;
        }
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            // A z-level mismatch returns null at once without consulting the base class.
            if (_zLevel != zLevel)
            {
                return null;
            }
            IRectangle rectangle = _rectangle();
            if (rectangle != null)
            {
                // The cheap rectangle test comes before the per-piece containment walk. A miss on
                // either test falls through to the base hit test.
                if (rectangle.contains(point))
                {
                    if (_contains(point))
                    {
                        PlotElementInfo info = new PlotElementInfo(point, this, this, ElementType.Series, null);
                        if (filter != null)
                        {
                            // A hit rejected by the filter returns null; it does not fall back to
                            // the base hit test.
                            if (!filter.predicate(info))
                            {
                                return null;
                            }
                        }
                        return info;
                    }
                }
            }
            return base._hitTest(point, zLevel, filter);
        }
        bool IsEmptyValue(ICartesianPointView pointView)
        {
            // A null filter type is read as the enum default. Only points filtered by data value
            // count as empty, and these are left out of the connected runs and the segment
            // positions.
            return pointView._dataScaleFilteredType.GetValueOrDefault() == GrapeCity.DataVisualization.Chart._DataScaleFilteredType.FilteredByDataValue;
        }
        public ITooltipContentHost queryRelatedTooltipViewModel(double x, double y)
        {
            // Returns this series as its own tooltip host whenever the point lies inside any area
            // piece.
            if (contains(new Point2D(x, y)))
            {
                return this;
            }
            return null;
        }
        public bool contains(IPoint point)
        {
            return _contains(point);
        }
        public TooltipContent _tooltipContent()
        {
            // No tooltip content is produced here.
            return null;
        }
        public ISegmentView _findSegment(IPoint point)
        {
            // In Cartesian mode, each adjacent pair of viewport points is checked against the
            // point's position along the category direction. That direction is X normally and Y
            // when the axes are swapped, and the comparison flips when the x axis is reversed.
            if (GetAxisMode() == AxisMode.Cartesian)
            {
                List<ICartesianPointView> pointViews = _viewportPointViews();
                for (int index = 0; index < pointViews.Count - 1; index += 1)
                {
                    ICartesianPointView current = pointViews.Get(index);
                    ICartesianPointView next = pointViews.Get(index + 1);
                    IPoint currentLocation = GetPointLocation(current);
                    IPoint nextLocation = GetPointLocation(next);
                    if (!GetCartesianPlotView()._xAxisView()._scaleModel._getReversed())
                    {
                        if (!IsAxesSwapped())
                        {
                            // The interval is half-open. With locations at x = 10 and x = 30, a
                            // point at 10 matches this pair, while a point at 30 belongs to the
                            // next pair. If no pair matches, or fewer than two points exist, the
                            // result is null.
                            if (currentLocation.X <= point.X && point.X < nextLocation.X)
                            {
                                return new AdjacentPair(current, next);
                            }
                        }
                        else if (currentLocation.Y >= point.Y && point.Y > nextLocation.Y)
                        {
                            return new AdjacentPair(current, next);
                        }
                    }
                    else if (!IsAxesSwapped())
                    {
                        if (currentLocation.X >= point.X && point.X > nextLocation.X)
                        {
                            return new AdjacentPair(current, next);
                        }
                    }
                    else if (currentLocation.Y <= point.Y && point.Y < nextLocation.Y)
                    {
                        return new AdjacentPair(current, next);
                    }
                }
                return null;
            }
            List<ICartesianPointView> viewportViews = _viewportPointViews();
            // Non-Cartesian mode needs at least three points to form a closed ring of segments.
            if (viewportViews.Count < 3)
            {
                return null;
            }
            IAxisView verticalAxis = Owner._verticalAxisView();
            double centerX = _getCartesianGroupView().CenterX();
            double centerY = _getCartesianGroupView().CenterY();
            // Each point's angle value comes from the vertical axis scale, and a null value
            // removes that pair from consideration.
            List<double?> angleValues = viewportViews.Map((ICartesianPointView view) => GetAngleValue(verticalAxis, view));
            double angle = GetAngle(centerX, centerY, point);
            for (int index = 0; index < angleValues.Count - 1; index += 1)
            {
                int currentIndex = index;
                int nextIndex = index + 1;
                double? currentValue = angleValues.Get(currentIndex);
                double? nextValue = angleValues.Get(nextIndex);
                if (!GetCartesianPlotView()._xAxisView()._scaleModel._getReversed())
                {
                    // The pointer's angle is bracketed between consecutive point angles, with the
                    // direction reversed when the x axis is reversed.
                    if (currentValue != null && nextValue != null && currentValue <= angle && angle < nextValue)
                    {
                        return new AdjacentPair(viewportViews.Get(currentIndex), viewportViews.Get(nextIndex));
                    }
                }
                else if (currentValue != null && nextValue != null && currentValue >= angle && angle > nextValue)
                {
                    return new AdjacentPair(viewportViews.Get(currentIndex), viewportViews.Get(nextIndex));
                }
            }
            // An angle outside every consecutive pair belongs to the wrap-around segment from the
            // last point back to the first.
            return new AdjacentPair(viewportViews.Get(viewportViews.Count - 1), viewportViews.Get(0));
        }
        IPoint GetPointLocation(ICartesianPointView pointView)
        {
            ICartesianGroupView groupView = _getCartesianGroupView();
            double? xValue = groupView._getXScaleValue(pointView);
            ItemView yValue = groupView._getYScaleValue(pointView);
            // Only the upper Y value is used, so for range points the location is the top edge.
            return groupView._getDataPointAxisValue(xValue, yValue.upperY);
        }
        double? GetAngleValue(IAxisView axisView, ICartesianPointView pointView)
        {
            ICartesianGroupView groupView = _getCartesianGroupView();
            // The value is taken from the x scale value when the axes are swapped and from the
            // upper y value otherwise, then mapped through the given axis's scale model.
            double? value = IsAxesSwapped() ? groupView._getXScaleValue(pointView) : groupView._getYScaleValue(pointView).upperY;
            return axisView._scaleModel._value(value);
        }
        double GetAngle(double centerX, double centerY, IPoint point)
        {
            // The Y difference is taken as centerY minus point.Y, and adding 2π before the modulo
            // keeps the result within [0, 2π).
            double angle = (MathHelper.atan2(centerY - point.Y, point.X - centerX) + 2 * MathHelper.PI) % (2 * MathHelper.PI);
            if (angle < MathHelper.PI / 2)
            {
                return MathHelper.PI * 2 - angle;
            }
            return MathHelper.PI * 5 / 2 - angle;
        }
        bool IsCategoryEncoding()
        {
            // Category encoding decides whether a non-Cartesian ring is closed by repeating its
            // first point.
            return _getCartesianGroupView()._getCartesianGroupDataModel()._xEncodingDefinition() is ICategoryEncoding;
        }
        List<List<ICartesianPointView>> SplitConnectedPoints(List<ICartesianPointView> pointViews, ICartesianGroupView groupView)
        {
            List<List<ICartesianPointView>> groups = new List<List<ICartesianPointView>>();
            if (pointViews.Count <= 0)
            {
                // Empty input yields no groups, so no segments are built.
                return groups;
            }
            AxisMode axisMode = groupView._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
            bool isCategory = IsCategoryEncoding();
            bool isStack = groupView._getCartesianPlotView()._isStack();
            bool canAppend = _canAppendPointView();
            // Works on a copy, so appending the closing point below does not change the caller's
            // list.
            pointViews = ArrayExtensions.slice(pointViews);
            // A non-stacked category series in a non-Cartesian mode that allows appending repeats
            // its first point, so the last run connects back to the start.
            if (axisMode != AxisMode.Cartesian && isCategory && !isStack && canAppend)
            {
                pointViews.Push(pointViews.Get(0));
            }
            double groupIndex = 0;
            double count = pointViews.Count;
            for (int index = 0; index < count; index += 1)
            {
                ICartesianPointView pointView = pointViews.Get(index);
                double? xValue = groupView._getXScaleValue(pointView);
                // Points with a null x value or an empty value are skipped without ending the
                // current run.
                if (xValue != null)
                {
                    if (!IsEmptyValue(pointView))
                    {
                        // A group is created only when a point is actually added. A break recorded
                        // after the last valid point therefore leaves no empty group.
                        if (groups.Count == groupIndex)
                        {
                            groups.Push(new List<ICartesianPointView>());
                        }
                        else if (groups.Get(groupIndex) == null)
                        {
                            groups.Set(groupIndex, new List<ICartesianPointView>());
                        }
                        groups.Get(groupIndex).Push(pointView);
                        // The last point has no successor to test, so the loop stops here instead
                        // of reading past the end.
                        if (index == count - 1)
                        {
                            break;
                        }
                        ICartesianPointView nextView = pointViews.Get(index + 1);
                        // A new run starts whenever a point is not connected to its successor. For
                        // example, A, B and C with B–C not connected give [[A, B], [C]].
                        if (!_getConnectedStatus(pointView, nextView))
                        {
                            groupIndex += 1;
                        }
                    }
                }
            }
            return groups;
        }
        List<IAreaSeries> BuildAreaSegments(List<ICartesianPointView> pointViews, IBaseLineSource baseLine)
        {
            List<IAreaSeries> segments = new List<IAreaSeries>();
            ICartesianGroupView groupView = _getCartesianGroupView();
            List<List<ICartesianPointView>> groups = SplitConnectedPoints(pointViews, groupView);
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex += 1)
            {
                List<ICartesianPointView> group = groups.Get(groupIndex);
                List<IPosition> upperPoints = new List<IPosition>();
                List<IPosition> lowerPoints = new List<IPosition>();
                List<double> xValues = new List<double>();
                List<double> upperValues = new List<double>();
                for (int index = 0; index < group.Count; index += 1)
                {
                    // The point view itself becomes the upper position, after its coordinate is
                    // set to the pixel location of its upper value.
                    ISymbolPointView pointView = group.Get(index) as ISymbolPointView;
                    double? xValue = groupView._getXScaleValue(pointView);
                    if (xValue != null)
                    {
                        if (!IsEmptyValue(pointView))
                        {
                            ItemView yValue = groupView._getYScaleValue(pointView);
                            double? value = yValue.upperY;
                            if (value.HasValue && !DoubleHelper.isNaN(yValue.upperY))
                            {
                                IPoint upperLocation = groupView._getDataPointAxisValue(xValue, yValue.upperY);
                                pointView._setCoordinateValue(upperLocation);
                                upperPoints.Push(pointView);
                            }
                            value = yValue.lowerY;
                            if (value.HasValue && !DoubleHelper.isNaN(yValue.lowerY))
                            {
                                IPoint lowerLocation = groupView._getDataPointAxisValue(xValue, yValue.lowerY);
                                // Range points become ChartPoint, flagged when the lower value
                                // lies above the upper one. Other points become a plain
                                // NullablePoint.
                                if (pointView._isRangePointView())
                                {
                                    lowerPoints.Push(new ChartPoint(lowerLocation.X, lowerLocation.Y, IsLowerAboveUpper(yValue)));
                                }
                                else
                                {
                                    lowerPoints.Push(new NullablePoint(lowerLocation.X, lowerLocation.Y));
                                }
                            }
                            // One x and one upper value are recorded for every non-empty point,
                            // even when its upper value is missing. NaN is recorded when upperY is
                            // null.
                            xValues.Push(xValue.Value);
                            upperValues.Push(new double[] { yValue.upperY ?? double.NaN });
                        }
                    }
                }
                // The baseline is consulted only after the whole run is collected, because it
                // needs the first and last x values.
                CloseWithBaseLine(upperPoints, lowerPoints, xValues, upperValues, baseLine);
                segments.Push(new IntersectingAreaSeries<IPosition, IAreaPieceView>(this, upperPoints, lowerPoints, _segmentBuilder));
            }
            return segments;
        }
        void CloseWithBaseLine(List<IPosition> upperPoints, List<IPosition> lowerPoints, List<double> xValues, List<double> upperValues, IBaseLineSource baseLine)
        {
            // Closing happens only when the run has upper positions and no point supplied a lower
            // value, and only if a baseline exists.
            if (upperPoints.Count > 0 && lowerPoints.Count == 0)
            {
                if (baseLine != null)
                {
                    AxisMode axisMode = _getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
                    bool isCategory = IsCategoryEncoding();
                    // In non-Cartesian modes, the baseline is skipped for non-category encodings,
                    // and also when the run's first and last upper positions coincide, as after
                    // the closing point was appended.
                    bool skipBaseLine = axisMode != AxisMode.Cartesian && (!isCategory || SameLocation(upperPoints.Get(0), upperPoints.Get(upperPoints.Count - 1)));
                    if (!skipBaseLine)
                    {
                        List<IPosition> locations = baseLine._getLocationsOnBaseLine(xValues.Get(0), xValues.Get(xValues.Count - 1));
                        // A single-point run takes only the first baseline location. Otherwise,
                        // every location between the first and last x is appended.
                        if (xValues.Count == 1 && locations.Count > 0)
                        {
                            lowerPoints.Push(locations.Get(0));
                        }
                        else
                        {
                            lowerPoints.Push(locations.toArray());
                        }
                    }
                    bool isStack = _getCartesianGroupView()._isStack();
                    if (axisMode != AxisMode.Cartesian && isCategory)
                    {
                        if (!isStack && lowerPoints.Count > 0)
                        {
                            // Repeats the first lower position at the end, which closes the lower
                            // edge of a non-stacked category ring.
                            lowerPoints.Push(new NullablePoint(lowerPoints.Get(0)._getX(), lowerPoints.Get(0)._getY()));
                        }
                    }
                    IPointKeyProvider detailValue = _getCartesianSeriesDataModel()._detailValue();
                    if (detailValue != null)
                    {
                        if (detailValue._definition() is DetailDefinition)
                        {
                            // Only series whose detail value uses a DetailDefinition feed this
                            // run's x and upper values into the baseline.
                            baseLine._mergeDataValuesToBaseLine(xValues, upperValues);
                        }
                    }
                }
            }
        }
        bool SameLocation(IPosition first, IPosition second)
        {
            // A reference match returns early. Otherwise X must match, and then Y. Two null
            // coordinates compare equal under nullable equality.
            if (first == second)
            {
                return true;
            }
            double? firstValue = first._getX();
            double? secondValue = second._getX();
            if (firstValue == secondValue)
            {
                secondValue = first._getY();
                firstValue = second._getY();
                return secondValue == firstValue;
            }
            return false;
        }
        bool IsLowerAboveUpper(ItemView scaleValue)
        {
            // A missing value counts as 0. For example, upper null and lower 3 gives true.
            double upper = scaleValue.upperY != null ? scaleValue.upperY.Value : 0;
            double lower = scaleValue.lowerY != null ? scaleValue.lowerY.Value : 0;
            if (lower > upper)
            {
                return true;
            }
            return false;
        }
        public List<ISymbolPointView> _getSymbolCartesianPointViews()
        {
            return GetPointViews();
        }
        public double _getAreaSeriesSegmentLength()
        {
            // Reports the segment count from the last layout.
            return _areaSegments.Count;
        }
        public void _traverseAreaSeriesSegment<TContext>(SeriesSegmentVisitor<IAreaSeries, TContext> visitor, TContext context) where TContext : IEventState
        {
            for (int index = 0; index < _areaSegments.Count; index += 1)
            {
                visitor(_areaSegments.Get(index), index, context);
                // Cancellation is checked after each visit. A null context never cancels, so every
                // segment is visited.
                if (context != null && context._cancel)
                {
                    break;
                }
            }
        }
        public void _traverseAreaPiece<TContext>(AreaPieceVisitor<IAreaPieceView, TContext> visitor, TContext context) where TContext : IEventState
        {
            int index = 0;
            while (index < _areaSegments.Count)
            {
                IAreaSeries series = _areaSegments.Get(index);
                series._traverseAreaPiece(new AreaPieceVisitor<IAreaPieceView, TContext>(delegate (IAreaPieceView piece, double pieceIndex, TContext pieceContext)
                {
                    visitor(piece, pieceIndex, pieceContext);
                }), context);
                // The outer loop checks cancellation after each segment's own piece traversal
                // returns, using the same context that was passed into it.
                if (context != null && context._cancel)
                {
                    break;
                }
                index += 1;
            }
        }
        public void _renderSeriesGraphicShape(IRenderSurface surface, IRenderState state, List<IAreaPieceView> pieces)
        {
            foreach (IAreaPieceView piece in pieces)
            {
                surface.beginTransform();
                // Each piece starts from cleared surface styling and a fresh style with altStyle
                // off, so one piece's style cannot carry over to the next.
                StyleBuilder._clearStyle(surface);
                state._altStyle = false;
                IStyle2 style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                ApplyStyles(style, state);
                // A piece with any negative-range lower point takes only the fill and fill opacity
                // from a style built with altStyle on. Its stroke stays normal. The flag is then
                // switched back off for the following steps.
                if (HasNegativeRange(piece))
                {
                    state._altStyle = true;
                    IStyle2 altStyle = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                    ApplyStyles(altStyle, state);
                    style.Fill = altStyle.Fill;
                    style.fillOpacity = altStyle.fillOpacity;
                    state._altStyle = false;
                }
                // The stroke width and lower-edge flag are passed to the piece through the render
                // state. The stroke width is cleared after drawing.
                state._strokeWidth = _getStyleStrokeWidth();
                state._isLowerSame = IsLowerSame(piece);
                StyleBuilder._applyAllStyle(surface, style);
                piece._drawPiece(surface, state);
                state._strokeWidth = null;
                surface.restoreTransform();
            }
        }
        public IAreaShapeLineBuilder _getAreaShapeSegmentedLineBuilder()
        {
            if (_lineBuilder == null)
            {
                // Read once, when the builder is created. The choice is fixed until the cached
                // builder is discarded.
                LineAspect aspect = lineAspect;
                if (aspect == LineAspect.Default)
                {
                    _lineBuilder = new GroupedAreaShapeBuilder();
                }
                else if (aspect == LineAspect.Spline)
                {
                    _lineBuilder = new PointAreaShapeBuilder();
                }
                else if (aspect == LineAspect.SplineMonotone)
                {
                    _lineBuilder = new AreaShapeBuilder();
                }
                else
                {
                    bool swapped = IsAxesSwapped();
                    if (GetAxisMode() == AxisMode.Cartesian)
                    {
                        // Other aspects in Cartesian mode need only the aspect and the axis swap.
                        // Non-Cartesian mode also passes the group center.
                        _lineBuilder = new AreaShapeSegmentBuilder(aspect, swapped);
                    }
                    else
                    {
                        double centerX = _getCartesianGroupView().CenterX();
                        double centerY = _getCartesianGroupView().CenterY();
                        _lineBuilder = new LineAspectAreaShapeBuilder(aspect, swapped, centerX, centerY);
                    }
                }
            }
            return _lineBuilder;
        }
        public void _drawSeriesShape(IRenderSurface surface, IRenderState state)
        {
            // All pieces from all segments are collected first, so rendering happens in one pass
            // in segment order.
            List<IAreaPieceView> pieces = new List<IAreaPieceView>();
            foreach (IAreaSeries series in _areaSegments)
            {
                series._traverseAreaPiece<IEventState>(new AreaPieceVisitor<IAreaPieceView, IEventState>(delegate (IAreaPieceView piece, double index, IEventState context)
                {
                    pieces.Push(piece);
                }), null);
            }
            _renderSeriesGraphicShape(surface, state, pieces);
        }
        public bool _seriesShapeContains(IPoint point)
        {
            ContainmentArgs args = new ContainmentArgs();
            _traverseAreaPiece<IContainmentState>(new AreaPieceVisitor<IAreaPieceView, IContainmentState>(delegate (IAreaPieceView piece, double index, IContainmentState context)
            {
                // The context is shared across pieces. The flag is reset on each visit and set
                // only on a hit, which stops the traversal at the first piece containing the
                // point. With no pieces the result stays false.
                context._cancel = false;
                if (piece._contains(point))
                {
                    context._contained = true;
                    context._cancel = true;
                }
            }), args);
            return args._contained;
        }
        bool HasNegativeRange(IAreaPieceView piece)
        {
            ChartSeriesState state = new ChartSeriesState();
            // IsFirstPoint acts as a found flag here. Only lower points that carry a range are
            // inspected, and the walk stops at the first one with a negative range.
            piece._traverseLowerPoint<IPointFlags>(new PositionedVisitor<IPosition, IPointFlags>(delegate (IPosition position, double index, IPointFlags flags)
            {
                if (position is IPointWithRange rangePoint)
                {
                    if (rangePoint._hasNegativeRange)
                    {
                        flags.IsFirstPoint = true;
                        flags._cancel = true;
                    }
                }
            }), state);
            return state.IsFirstPoint;
        }
        bool IsLowerSame(IAreaPieceView piece)
        {
            // Only Cartesian pieces are tested. CheckLowerPoint reports true when every lower
            // point shares the first one's X, or Y when the axes are swapped.
            if (GetAxisMode() == AxisMode.Cartesian)
            {
                ChartSeriesState state = new ChartSeriesState();
                piece._traverseLowerPoint<IPointFlags>(new PositionedVisitor<IPosition, IPointFlags>(CheckLowerPoint), state);
                return state.IsLastPoint;
            }
            return false;
        }
        AreaSegmentBuilder<IAreaSeries, IPosition, IAreaPieceView> CreateSegmentBuilder()
        {
            return new AreaSegmentBuilder<IAreaSeries, IPosition, IAreaPieceView>(CreateAreaPiece);
        }
        void CheckLowerPoint(IPosition position, double index, IPointFlags flags)
        {
            // The first lower point is stored as the reference, and a lone point counts as the
            // same.
            if (index == 0)
            {
                flags.Point = position;
                flags.IsLastPoint = true;
                return;
            }
            if (IsAxesSwapped())
            {
                double? firstY = flags.Point._getY();
                double? currentY = position._getY();
                // For example, lower Y values 40, 40, 40 give true, while 40, 40, 55 give false at
                // the third point, which also stops the walk.
                if (firstY == currentY)
                {
                    flags.IsLastPoint = true;
                }
                else
                {
                    flags.IsLastPoint = false;
                    flags._cancel = true;
                }
            }
            else
            {
                double? firstX = flags.Point._getX();
                double? currentX = position._getX();
                if (firstX == currentX)
                {
                    flags.IsLastPoint = true;
                }
                else
                {
                    flags.IsLastPoint = false;
                    flags._cancel = true;
                }
            }
        }
        IAreaPieceView CreateAreaPiece(IAreaSeries series, List<IPosition> upperPoints, List<IPosition> lowerPoints, IPoint start, IPoint end)
        {
            // Every piece receives the same cached line builder, which
            // _getAreaShapeSegmentedLineBuilder creates on its first call. It also gets the start
            // and end points chosen by the segment builder.
            return new AreaShapeBase<IAreaSeriesTraversal, IPosition>(series, upperPoints, lowerPoints, _getAreaShapeSegmentedLineBuilder(), start, end);
        }
    }
}
