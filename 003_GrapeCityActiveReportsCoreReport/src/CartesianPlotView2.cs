/*
 * Lays out and draws a chart plot that places data on a horizontal and a vertical axis, and is
 * shared by concrete plot views through the group, series and point view types it is parameterized
 * with. Group views are built lazily from the plot data model, and most work fans out through them
 * to their series and point views. _attachCoordinateSystem must run first, because the axis
 * queries, the origin and baseline values, the direction helpers and the padding logic all read
 * the axis views it stores. _initAxisScale resets range padding, lets addition views widen it and
 * then lets ApplyScaleSettings raise it so symbols at the data extremes fit inside the plot.
 * Several results are cached in fields: group views, point views, baseline, offsets, minimum
 * distance and the formatter.
 */
using GDL = GrapeCity.DataVisualization.Chart;
using DvOptions = GrapeCity.DataVisualization.Options;

using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Abstract base for plots drawn against a pair of axes. Subclasses supply CreateGroupView;
    /// everything else here works through the group views it returns and through the definition and
    /// data model passed to the base class.
    /// </summary>
    internal abstract class CartesianPlotView2<T0, T1, T2, T3> :
        PlotBase2<T0, ICartesianPlotDefinition, ICartesianPlotDataModel, T3>,
        ICartesianPlotView,
        IPlotViewBase,
        IView,
        IInterfaceQuery,
        IIdentifiable,
        IElementView,
        IChartBinding,
        ISeriesContainer,
        IPlotModel
        where T0 : IPlotAreaView
        where T1 : ICartesianGroupView
        where T2 : ICartesianSeriesView
        where T3 : ICartesianPointView
    {
        /// <summary>
        /// Axis view drawn along the horizontal edge. It is set by _attachCoordinateSystem, taken
        /// from the last group view or attached from the coordinate system, and it becomes the X or
        /// Y axis depending on _isSwapedAxes.
        /// </summary>
        private IAxisView horizontalAxisView;

        /// <summary>
        /// Axis view drawn along the vertical edge, filled in the same way as horizontalAxisView.
        /// </summary>
        private IAxisView verticalAxisView;

        /// <summary>
        /// Flat list of every point view across all groups and series, filled on the first
        /// _getCartesianPointViews call through CollectPointViews.
        /// </summary>
        private List<ICartesianPointView> cartesianPointViews;

        /// <summary>
        /// Cached result of ComputeMinDistance; null either before evaluation or because no
        /// distance could be found.
        /// </summary>
        private double? cachedMinDistance;

        /// <summary>
        /// Set once ComputeMinDistance has run, so a null result is not recomputed on every call.
        /// </summary>
        private bool minDistanceEvaluated;

        /// <summary>
        /// Formatter created on first use by _stringFormatting.
        /// </summary>
        private IFormatter stringFormatter;

        /// <summary>
        /// Point view layout object chosen in the constructor from the built-in registry using the
        /// plot's plugin options.
        /// </summary>
        private IInterfaceQuery pointViewLayouter;

        /// <summary>
        /// Baseline cached by _getBaseLineValue and dropped in BuildVisualViews so each build
        /// recomputes it against the current scales.
        /// </summary>
        private double? cachedBaseLineValue;

        /// <summary>
        /// First offset entry after clamping, cached by _getXOffset once a non-null entry is found.
        /// </summary>
        private double? cachedXOffset;

        /// <summary>
        /// Second offset entry, cached by _getYOffset without clamping.
        /// </summary>
        private double? cachedYOffset;

        /// <summary>
        /// Lazily built group views; null until GetGroupViews first runs.
        /// </summary>
        private List<T1> groupViews;

        /// <summary>
        /// Views rendered by Draw in the order given by the definition's visual view comparer;
        /// trimmed on every BuildVisualViews.
        /// </summary>
        private List<IView> visualViews;

        /// <summary>
        /// Explicit center used by _cx and _cy in radial and polygonal modes; it stays null until
        /// _setCenter is called.
        /// </summary>
        private IPoint center;

        /// <summary>
        /// Factory implemented by subclasses; p1 is the count of group views kept so far, and a
        /// null result means the group is skipped.
        /// </summary>
        protected abstract T1 CreateGroupView(
        ICartesianGroupDataModel p0,
        int p1);

        public IInterfaceQuery _pointViewLayouter
        {
            get { return pointViewLayouter; }
            private set { pointViewLayouter = value; }
        }

        /// <summary>
        /// Resets all caches and picks the point view layouter from the registry using the
        /// definition's plugin options and plugin collection.
        /// </summary>
        public CartesianPlotView2(
        T0 a,
        ICartesianPlotDefinition b,
        ICartesianPlotDataModel c)
        :
        base(a, b, c)
        {
            minDistanceEvaluated = false;
            stringFormatter = null;
            cartesianPointViews = null;
            // The visual view list must exist before BuildVisualViews trims it and before Draw
            // sorts it.
            _visualViews = new System.Collections.Generic.List<IView>();
            cachedMinDistance = default(Nullable<double>);
            cachedBaseLineValue = default(Nullable<double>);
            cachedXOffset = default(Nullable<double>);
            cachedYOffset = default(Nullable<double>);
            // Runs after the caches are cleared because the registry receives this partly built
            // view; the plugins and plugin collection come from the plot definition.
            _pointViewLayouter =
            PointViewLayoutRegistry._defaultBuildInPointViewLayoutBuilders()
            ._viewLayout(
            this, _getDefinition()._plotConfigOption.plugins, _getDefinition()._pluginCollection);
        }

        /// <summary>
        /// Builds the group view list once and then returns the same list. Index arguments count
        /// only the views kept, so a skipped group does not use up an index: for groups A, B and C
        /// where B yields null, A gets 0 and C gets 1.
        /// </summary>
        protected List<T1> GetGroupViews(
        )
        {
            if (groupViews == null)
            {
                groupViews = new System.Collections.Generic.List<T1>();
                // Iterates the data model's groups in order; that order becomes the order used by
                // every later traversal.
                foreach (var group in _plotDataModel_._groups())
                {
                    var view = CreateGroupView(
                    group, groupViews.Count);
                    if (view != null)
                    {
                        ArrayExtensions.Push(groupViews, new T1[] { view });
                    }
                }
            }
            return groupViews;
        }

        protected DvOptions.ClippingMode GetClippingMode(
        )
        {
            return _plotDefinition_._plotConfigOption.clippingMode;
        }

        /// <summary>
        /// Rules whose option type matches the decoded text resource are pushed down to every
        /// series of every group; every other rule type is left to the base class.
        /// </summary>
        protected override void _applyConditionFormattingRule(
        IConditionalFormattingRule conditionalFormattingRule)
        {
            if (conditionalFormattingRule._option.type == TextResources.DecodeText("", 60647))
            {
                foreach (var view in GetGroupViews())
                    view
                    ._traverseCartesianSeriesView<IEventState>(
                    (v1, v2) =>
                    v1._applyConditionFormattingRule(conditionalFormattingRule),
                    null);
            }
            else
            {
                base._applyConditionFormattingRule(
                conditionalFormattingRule);
            }
        }

        /// <summary>
        /// Lets every series finish its own conditional formatting before the plot-level step in
        /// the base class runs.
        /// </summary>
        protected override void _afterApplyConditionFormattingRules(
        )
        {
            foreach (var view in GetGroupViews())
                view
                ._traverseCartesianSeriesView<IEventState>(
                (v1, v2) =>
                v1._afterApplyConditionFormattingRules(),
                null);

            base._afterApplyConditionFormattingRules();
        }

        /// <summary>
        /// Looks up the coordinate system view registered for this plot's coordinate system
        /// definition; the `as` cast yields null when that view is not an
        /// ICartesianCoordinateSystem.
        /// </summary>
        public ICartesianCoordinateSystem _cartesianCoordinateSystemView(
        )
        {
            return _getLayoutView()
            ._coordinateSystemView(_plotDefinition_.coordinateSystemDefinition)
            as
            ICartesianCoordinateSystem;
        }

        /// <summary>
        /// Returns a new ClippedLabelRenderer bound to this plot on each call, so no label renderer
        /// state is kept between calls.
        /// </summary>
        public override ILabelRenderer _getDataLabelsRender(
        )
        {
            return new ClippedLabelRenderer(this);
        }

        public System.Collections.Generic.List<IView> _visualViews
        {
            get { return visualViews; }
            private set { visualViews = value; }
        }

        /// <summary>
        /// Reads only the first offset entry and clamps it between the loader values at indexes 1
        /// and 26 before caching. An empty list or a null first entry returns null and leaves the
        /// cache empty, so the lookup repeats on the next call.
        /// </summary>
        public Nullable<double> _getXOffset(
        )
        {
            if (!cachedXOffset.HasValue)
            {
                var offsetList = _plotDefinition_._plotConfigOption.offset;
                if (offsetList.Count > 0)
                {
                    if (offsetList[0] != null)
                    {
                        double x = offsetList[0].value;
                        // The upper clamp uses the value from index 1 and the lower clamp the
                        // value from index 26; only one of the two branches can apply to a given
                        // x.
                        if (x > ChartDataLoader.GetDoubleValue(1))
                        {
                            x = ChartDataLoader.GetDoubleValue(1);
                        }
                        else if (x < ChartDataLoader.GetDoubleValue(26))
                        {
                            x = ChartDataLoader.GetDoubleValue(26);
                        }

                        cachedXOffset = x;
                    }
                }
            }
            return cachedXOffset;
        }

        /// <summary>
        /// Same lazy pattern as _getXOffset but for the second offset entry. The value is cached
        /// without any clamping, and a list with fewer than two entries yields null.
        /// </summary>
        public Nullable<double> _getYOffset(
        )
        {
            if (!cachedYOffset.HasValue)
            {
                var offsetList = _plotDefinition_._plotConfigOption.offset;
                if (offsetList.Count > 1)
                {
                    if (offsetList[1] != null)
                    {
                        cachedYOffset = offsetList[1].value;
                    }
                }
            }
            return cachedYOffset;
        }

        /// <summary>
        /// Both X padding accessors delegate to GetDefaultPadding, so a subclass changes both sides
        /// by overriding that one method.
        /// </summary>
        public double _xMinPadding(
        )
        {
            return GetDefaultPadding(
            );
        }

        public double _xMaxPadding(
        )
        {
            return GetDefaultPadding(
            );
        }

        /// <summary>
        /// Base padding shared by the X min and max sides; subclasses override it to add space.
        /// </summary>
        protected virtual double GetDefaultPadding(
        )
        {
            return ChartDataLoader.GetDoubleValue(0);
        }

        /// <summary>
        /// Scales the minimum data distance by the loader value at index 29. When no distance
        /// exists, that factor is returned alone.
        /// </summary>
        protected double GetScaledMinDistance(
        )
        {
            var minDistance = _minDistanceInDimensionValues();
            if (!minDistance.HasValue)
                return ChartDataLoader.GetDoubleValue(29);
            return ChartDataLoader.GetDoubleValue(29) * minDistance.Value;
        }

        /// <summary>
        /// Virtual so subclasses can force the orientation. Every X/Y axis lookup here goes through
        /// it.
        /// </summary>
        public virtual bool _isSwapedAxes(
        )
        {
            return _plotDefinition_._plotConfigOption.swapAxes;
        }

        /// <summary>
        /// Reports the reversal flag of whichever axis currently plays the Y role.
        /// </summary>
        public bool _reversed(
        )
        {
            return _yAxisView()._scaleModel._getReversed();
        }

        /// <summary>
        /// Evaluates ComputeMinDistance at most once per plot view. minDistanceEvaluated stops
        /// repeated work when the result is null.
        /// </summary>
        public Nullable<double> _minDistanceInDimensionValues(
        )
        {
            if (!cachedMinDistance.HasValue)
            {
                if (!minDistanceEvaluated)
                {
                    cachedMinDistance = ComputeMinDistance();
                    minDistanceEvaluated = true;
                }
            }
            return cachedMinDistance;
        }

        /// <summary>
        /// Picks the Y origin against the Y scale's value range. A configured origin inside the
        /// range wins; otherwise a range wholly below zero yields its max, a range wholly above
        /// yields its min, and any other range yields zero. For example, an origin of 5 with range
        /// [-10, 20] returns 5, and an origin of 50 falls through to the range checks.
        /// </summary>
        protected double ComputeOriginValue(
        )
        {
            double zero = ChartDataLoader.GetDoubleValue(0);
            IAxisView x = _xAxisView();
            IAxisView y = _yAxisView();
            // The configured origin is read from the X axis definition while the range comes from
            // the Y scale.
            var originByConfig = x._getDefinition()._option.origin;
            var yScale = y._scaleModel._scale;
            // A missing scale or range leaves min and max null, and the checks below then compare
            // against `zero` instead.
            var valueRange = (yScale != null) ? yScale._valueRange() : null;
            var min =
            ((valueRange != null)
            ? valueRange.MinValue
            : default(Nullable<double>));
            var max =
            ((valueRange != null)
            ? valueRange.MaxValue
            : default(Nullable<double>));
            if (originByConfig.HasValue)
            {
                if (originByConfig.Value >= (min.HasValue ? min.Value : zero)
                && originByConfig.Value <= (max.HasValue ? max.Value : zero))
                {
                    return originByConfig.Value;
                }
            }

            if (max.HasValue && max.Value < zero)
            {
                return max.Value;
            }

            if (min.HasValue && min.Value > zero)
            {
                return min.Value;
            }

            return zero;
        }

        /// <summary>
        /// Mirror of ComputeOriginValue for the X direction. The range comes from the X scale and
        /// the configured origin from the Y axis definition. IsXPositive uses the result to split
        /// points into positive and negative sides.
        /// </summary>
        protected double ComputeClampedOrigin(
        )
        {
            IAxisView x = _xAxisView();
            var originByConfig = _yAxisView()._getDefinition()._option.origin;
            double zero = ChartDataLoader.GetDoubleValue(0);
            var xScale = x._scaleModel._scale;
            var valueRange = (xScale != null) ? xScale._valueRange() : null;
            var xMin =
            ((valueRange != null)
            ? valueRange.MinValue
            : default(Nullable<double>));
            var xMax =
            ((valueRange != null)
            ? valueRange.MaxValue
            : default(Nullable<double>));
            if (originByConfig.HasValue)
            {
                if (originByConfig.Value >= (xMin.HasValue ? xMin.Value : zero)
                && originByConfig.Value <= (xMax.HasValue ? xMax.Value : zero))
                {
                    return originByConfig.Value;
                }
            }

            if (xMax.HasValue && xMax.Value < zero)
            {
                return xMax.Value;
            }

            if (xMin.HasValue && xMin.Value > zero)
            {
                return xMin.Value;
            }

            return zero;
        }

        /// <summary>
        /// Baseline that separates positive and negative Y values, cached until the next
        /// BuildVisualViews. Plain plots use ComputeOriginValue, which honours a configured origin.
        /// Stacked or percentage plots ignore any configured origin and clamp zero into the Y value
        /// range.
        /// </summary>
        public double _getBaseLineValue(
        )
        {
            if (cachedBaseLineValue.HasValue)
                return cachedBaseLineValue.Value;
            IAxisView y = _yAxisView();
            double zero = ChartDataLoader.GetDoubleValue(0);
            double baseLineValue;
            if (!_isPercentage() && !_isStack())
            {
                baseLineValue = ComputeOriginValue();
            }
            else
            {
                // Unlike ComputeOriginValue, this branch does not guard against a missing scale or
                // value range.
                var valueRange = y._scaleModel._scale._valueRange();
                var yMax = valueRange.MaxValue;
                var yMin = valueRange.MinValue;
                if (yMax.HasValue && yMax.Value < zero)
                {
                    baseLineValue = yMax.Value;
                }
                else if (yMin.HasValue && yMin.Value > zero)
                {
                    baseLineValue = yMin.Value;
                }
                else
                {
                    baseLineValue = zero;
                }
            }

            cachedBaseLineValue = baseLineValue;
            return cachedBaseLineValue.Value;
        }

        /// <summary>
        /// Returns 1 when x lies at or beyond the clamped X origin and -1 when below, then flips
        /// the sign for a reversed X axis. For example, x = 3 with an origin of 5 gives -1, and a
        /// reversed axis turns that into 1.
        /// </summary>
        public virtual double _xAxisDirection(
        double x)
        {
            var reversedByConfigOnX = _xAxisView()._scaleModel._getReversed();
            var xPositive = IsXPositive(x);
            if (reversedByConfigOnX)
            {
                xPositive = !xPositive;
            }

            return xPositive ? 1 : -1;
        }

        /// <summary>
        /// Y counterpart of _xAxisDirection. It compares against the cached baseline, so a stale
        /// baseline affects every direction query until BuildVisualViews clears it.
        /// </summary>
        public double _yAxisDirection(
        double? y = default(Nullable<double>))
        {
            var reversedByConfigOnY = _yAxisView()._scaleModel._getReversed();
            bool yPositive = _yPositive(y);
            if (reversedByConfigOnY)
            {
                yPositive = !yPositive;
            }

            return yPositive ? 1 : -1;
        }

        /// <summary>
        /// A value equal to the baseline counts as positive. A null y is replaced by the loader
        /// value at index 0, the same value the origin helpers call `zero`.
        /// </summary>
        public bool _yPositive(
        double? y = default(Nullable<double>))
        {
            var ret = true;
            double baseLineValue = _getBaseLineValue();
            if ((y.HasValue ? y.Value : ChartDataLoader.GetDoubleValue(0)) < baseLineValue)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Counts x as positive unless it is strictly below the result of ComputeClampedOrigin,
        /// which is recomputed on every call.
        /// </summary>
        private bool IsXPositive(
        double x)
        {
            var ret = true;
            var xBaseLineValue = ComputeClampedOrigin();
            if (x < xBaseLineValue)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Lets every group attach its axes first, keeping the axis views of the last group.
        /// Missing horizontal or vertical views are then attached from the coordinate system using
        /// the first X-type and Y-type axes in axisList, exchanged when the axes are swapped.
        /// </summary>
        protected override void _attachCoordinateSystem(
        List<IAxis2> axisList)
        {
            foreach (var view in GetGroupViews())
            {
                view
                ._attachCoordinateSystem(axisList);
                horizontalAxisView = view._horizontalAxisView();
                verticalAxisView = view._verticalAxisView();
            }

            // Hierarchical dimensions are applied to each group's X axis view right after the
            // groups have attached their axes.
            _attachCategoryDataModels(axisList);
            ICoordinateSystemView csView = _getLayoutView()
            ._coordinateSystemView(_plotDefinition_.coordinateSystemDefinition);
            if (csView != null)
            {
                if (csView is ICartesianCoordinateSystem)
                {
                    var cartesianCoordinateSystemView = csView as ICartesianCoordinateSystem;
                    var xTypeAxis = PolygonHelper
                    .FindFirst(axisList, i => i.type == DvOptions.AxisType.X);
                    var yTypeAxis = PolygonHelper
                    .FindFirst(axisList, i => i.type == DvOptions.AxisType.Y);
                    // With a coordinate system of this kind, a list lacking either an X-type or a
                    // Y-type axis aborts attachment with a ChartTypeException.
                    if (xTypeAxis == null)
                        throw new ChartTypeException((GDL.ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
                    if (yTypeAxis == null)
                        throw new ChartTypeException((GDL.ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
                    // With swapped axes the Y-type axis is drawn horizontally and the X-type axis
                    // vertically.
                    var xAxis = (_isSwapedAxes() ? yTypeAxis : xTypeAxis);
                    var yAxis = (_isSwapedAxes() ? xTypeAxis : yTypeAxis);
                    if (horizontalAxisView == null)
                        horizontalAxisView = cartesianCoordinateSystemView._attachAxisView(
                        xAxis,
                        _getDefinition(),
                        null);
                    if (verticalAxisView == null)
                        verticalAxisView = cartesianCoordinateSystemView._attachAxisView(
                        yAxis,
                        _getDefinition(),
                        null);
                }
            }
        }

        /// <summary>
        /// Only category plot models contribute. Each hierarchical dimension is pushed to the X
        /// axis view of every group, so n dimensions and m groups make n × m calls.
        /// </summary>
        public void _attachCategoryDataModels(
        List<IAxis2> a)
        {
            if (_plotDataModel_ is ICategoryPlotModel)
            {
                foreach (var d in (_plotDataModel_ as ICategoryPlotModel)._getHierarchicalDimensions())
                {
                    foreach (var view in GetGroupViews())
                        view
                        ._xAxisView()
                        ._applyHierarchicalDimension(d);
                }
            }
        }

        /// <summary>
        /// Base layout runs first, then the visual view list is trimmed and the baseline cache
        /// dropped before the groups lay out. That way group layout recomputes the baseline from
        /// the fresh scales.
        /// </summary>
        protected override void BuildVisualViews(
        IRenderSurface context,
        IRectangle rect,
        IRenderState options)
        {
            base.BuildVisualViews(
            context,
            rect,
            options);
            ArrayExtensions.setLength(_visualViews, ChartDataLoader.GetDoubleValue(0));
            cachedBaseLineValue = default(Nullable<double>);
            LayoutGroupViews(
            context,
            rect,
            options);
        }

        /// <summary>
        /// Gathers occupied areas from addition views. An annotation parent contributes one
        /// rectangle covering the union of its visible items, leaving out chart elements whose
        /// values fall outside the axes. Any other view contributes its own bounding rectangle when
        /// it provides one.
        /// </summary>
        public List<RotatedShape> _getLayoutShapes(
        )
        {
            var shapes = new List<RotatedShape>();

            _traverseAdditionView<IEventState>(
            (additionView, state) =>
            {
                // Views that satisfy all three interfaces are handled as annotation groups; the
                // return below only ends the callback for this view.
                if (additionView is IOverlayViewBase
                && additionView is IAnnotationViewDefinition
                && additionView is IAnnotationParent)
                {
                    var rectangles = new List<IRectangle>();
                    foreach (var itemView in (additionView as IAnnotationParent)._getAnnotationOverlayItemViews())
                    {
                        if (!itemView._isVisible())
                            continue;
                        // An item that is an IChartElement is tested through IsOutOfAxesRange,
                        // which needs it to expose scatter coordinates.
                        if (itemView is IChartElement && IsOutOfAxesRange(itemView as IScatterPointCoordinates))
                            continue;
                        var itemBounds = itemView.queryInterface("_dkk") as IBoundingRectProvider;
                        if (itemBounds != null)
                        {
                            ArrayExtensions.Push(rectangles, new IRectangle[] { itemBounds._getBoundingRectangle() });
                        }
                    }

                    // An annotation parent with no qualifying items adds no shape.
                    if (rectangles.Count > 0)
                    {
                        var union = RectangleUtil._unionOfRectangles(ArrayExtensions.toArray(rectangles));
                        ArrayExtensions.Push(shapes, new RotatedShape[]
                        {
                            RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(union)
                        });
                    }

                    return;
                }

                var bounds = additionView.queryInterface("_dkk") as IBoundingRectProvider;
                if (bounds != null)
                {
                    var rectangle = bounds._getBoundingRectangle();
                    ArrayExtensions.Push(shapes, new RotatedShape[]
                    {
                        RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(rectangle)
                    });
                }
            },
            null);
            return shapes;
        }

        /// <summary>
        /// Reports whether any X or Y value of the item lies outside the current minimum and
        /// maximum of its own group's axis scales. An axis view that is missing leaves both bounds
        /// null, so those values never count as outside.
        /// </summary>
        private bool IsOutOfAxesRange(
        IScatterPointCoordinates damageView)
        {
            var plotView = damageView._getCartesianGroupView();
            var xAxisView = plotView._xAxisView();
            var yAxisView = plotView._yAxisView();
            double? xAxisViewMax =
            ((xAxisView != null)
            ? xAxisView._scaleModel._maximum
            : default(Nullable<double>));
            double? xAxisViewMin =
            ((xAxisView != null)
            ? xAxisView._scaleModel._minimum
            : default(Nullable<double>));
            double? yAxisViewMax =
            ((yAxisView != null)
            ? yAxisView._scaleModel._maximum
            : default(Nullable<double>));
            double? yAxisViewMin =
            ((yAxisView != null)
            ? yAxisView._scaleModel._minimum
            : default(Nullable<double>));
            var xs = damageView.XValues();
            var ys = damageView.YValues();
            if (xs != null && HasValueOutOfRange(xs, xAxisViewMin, xAxisViewMax))
            {
                return true;
            }

            if (ys != null && HasValueOutOfRange(ys, yAxisViewMin, yAxisViewMax))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true on the first value strictly above a present max or strictly below a present
        /// min. For example, [2, 7, 11] with max 10 returns true at 11, and null bounds accept
        /// every value.
        /// </summary>
        private bool HasValueOutOfRange(
        List<double> contentData,
        Nullable<double> contentDataMin,
        Nullable<double> contentDataMax)
        {
            foreach (var row in contentData)
            {
                if (contentDataMax.HasValue)
                    if (row > contentDataMax.Value)
                        return true;
                if (contentDataMin.HasValue)
                    if (row < contentDataMin.Value)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Base output preparation runs before the layout produced by GetCartesianLayout is
        /// applied.
        /// </summary>
        protected override void __layoutDatForCreateOutputData(
        )
        {
            base.__layoutDatForCreateOutputData();
            ApplyLayout();
        }

        /// <summary>
        /// Percentage layout has to run before the base preparation; overlay domains and the
        /// vertical expand flag are applied after it, once the axes are set up.
        /// </summary>
        protected override void OnPrepareLayout(
        )
        {
            if (_isPercentage())
            {
                ApplyPercentageLayout();
            }

            base.OnPrepareLayout();
            ApplyOverlayDomains();
            UpdateVerticalExpand();
        }

        /// <summary>
        /// The result depends only on the plot's axis mode: radial and polygonal modes expand the
        /// axis and every other mode does not.
        /// </summary>
        protected virtual bool ShouldExpandAxis(
        IAxisView yAxisView)
        {
            var exMode = GetAxisMode();

            if (exMode == DvOptions.AxisMode.Radial)
            {
                return true;
            }

            return exMode == DvOptions.AxisMode.Polygonal;
        }

        /// <summary>
        /// Does nothing when no vertical axis view has been attached yet.
        /// </summary>
        protected void UpdateVerticalExpand(
        )
        {
            var vAxisView = _verticalAxisView();
            if (vAxisView != null)
                vAxisView
                ._setExpand(
                ShouldExpandAxis(
                vAxisView));
        }

        /// <summary>
        /// Merges the ranges that overlay views report through a range policy: the smallest min and
        /// the largest max on each axis. For example, overlay X minimums of 2 and 5 give xMin 2. An
        /// axis gets an overlay domain only when at least one of its bounds is a real number.
        /// </summary>
        private void ApplyOverlayDomains(
        )
        {
            var minXs = new List<double>();
            var maxXs = new List<double>();
            var minYs = new List<double>();
            var maxYs = new List<double>();
            Nullable<double> xMin = default(Nullable<double>);
            _traverseOverlayView<IEventState>(
            (overlayView, state) =>
            {
                if (overlayView is IRangePolicyProvider)
                {
                    var provider = overlayView as IRangePolicyProvider;
                    if (provider != null)
                    {
                        var rangePolicy = provider.buildRangePolicy();
                        if (rangePolicy != null)
                        {
                            // All four context arguments are passed as null, so the policy has to
                            // produce its range without them.
                            var range = rangePolicy.getOverlayRange(null, null, null, null);
                            if (range != null)
                            {
                                // Null and NaN bounds are dropped here, so a single bad overlay
                                // does not spoil the merged range.
                                if (range.minX.HasValue && !DoubleHelper.isNaN(range.minX))
                                    ArrayExtensions.Push(minXs, new double[] { range.minX.Value });
                                if (range.maxX.HasValue && !DoubleHelper.isNaN(range.maxX))
                                    ArrayExtensions.Push(maxXs, new double[] { range.maxX.Value });
                                if (range.minY.HasValue && !DoubleHelper.isNaN(range.minY))
                                    ArrayExtensions.Push(minYs, new double[] { range.minY.Value });
                                if (range.maxY.HasValue && !DoubleHelper.isNaN(range.maxY))
                                    ArrayExtensions.Push(maxYs, new double[] { range.maxY.Value });
                            }
                        }
                    }
                }
            },
            null);
            if (minXs.Count != 0)
                xMin = MathHelper.min(ArrayExtensions.toArray(minXs));
            Nullable<double> xMax = default(Nullable<double>);
            if (maxXs.Count != 0)
                xMax = MathHelper.max(ArrayExtensions.toArray(maxXs));
            Nullable<double> yMin = default(Nullable<double>);
            if (minYs.Count != 0)
                yMin = MathHelper.min(ArrayExtensions.toArray(minYs));
            Nullable<double> yMax = default(Nullable<double>);
            if (maxYs.Count != 0)
                yMax = MathHelper.max(ArrayExtensions.toArray(maxYs));
            var xAxisView = this._xAxisView();
            var yAxisView = this._yAxisView();

            if (xAxisView != null)
            {
                if ((xMin.HasValue && !DoubleHelper.isNaN(xMin))
                || (xMax.HasValue && !DoubleHelper.isNaN(xMax)))
                {
                    xAxisView
                    ._applyOverlayDomain(
                    new AxisMinMax(
                    xMin, xMax));
                }
            }

            if (yAxisView != null)
            {
                if ((yMin.HasValue && !DoubleHelper.isNaN(yMin))
                || (yMax.HasValue && !DoubleHelper.isNaN(yMax)))
                {
                    yAxisView
                    ._applyOverlayDomain(
                    new AxisMinMax(
                    yMin, yMax));
                }
            }
        }

        /// <summary>
        /// Asks the built-in builders for a layout matching this plot's plugins; a new layout
        /// object is requested on every call.
        /// </summary>
        protected IPlotLayout GetCartesianLayout(
        )
        {
            var plugins = _plotDefinition_._plotConfigOption.plugins;
            var plugingCol = _plotDefinition_._pluginCollection;
            return PlotLayoutBuilders.defaultBuildInCartesianPlotLayoutBuilders()
            ._cartesianPlotLayout(this, plugins, plugingCol);
        }

        protected void ApplyLayout(
        )
        {
            GetCartesianLayout()
            ._layout(this);
        }

        protected void ApplyPercentageLayout(
        )
        {
            GetCartesianLayout()
            ._percentagewise(this);
        }

        /// <summary>
        /// Virtual hook; the default lays out each group view in order with the same surface,
        /// rectangle and state.
        /// </summary>
        protected virtual void LayoutGroupViews(
        IRenderSurface context,
        IRectangle rect,
        IRenderState options)
        {
            foreach (var view in GetGroupViews())
                view
                ._layout(
                context, rect, options);
        }

        public virtual DvOptions.ShowNulls _showNulls(
        )
        {
            return _plotDefinition_._plotConfigOption.showNulls;
        }

        public virtual DvOptions.ShowNulls _showNaNs(
        )
        {
            return _plotDefinition_._plotConfigOption.showNaNs;
        }

        /// <summary>
        /// Missing inner radius falls back to the loader value at index 0.
        /// </summary>
        public double _innerRadius(
        )
        {
            var innerRadius = _plotDefinition_._plotConfigOption.innerRadius;
            if (innerRadius.HasValue)
                return innerRadius.Value;
            return ChartDataLoader.GetDoubleValue(0);
        }

        public double _sweep(
        )
        {
            return _plotDefinition_._plotConfigOption.sweep;
        }

        public double _startAngle(
        )
        {
            return _plotDefinition_._plotConfigOption.startAngle;
        }

        /// <summary>
        /// Smallest gap between distinct X scale values, used to size items along the X axis. A
        /// base value set on the X scale wins outright. Otherwise category groups are skipped, the
        /// remaining values are deduplicated and sorted, and adjacent gaps are compared: values 4,
        /// 1, 3, 1 become 1, 3, 4, with gaps 2 and 1, giving 1. Fewer than two distinct values give
        /// null.
        /// </summary>
        protected Nullable<double> ComputeMinDistance(
        )
        {
            var xAxisView = _xAxisView();
            if (xAxisView != null)
            {
                var baseValue =
                xAxisView._scaleModel._getBaseValue();
                if (baseValue.HasValue)
                {
                    return baseValue;
                }
            }

            var values = new List<double>();
            foreach (var group in GetGroupViews())
            {
                if (group._getCartesianGroupDataModel()._x()._getDefinition()._getDefaultScaleType() == DvOptions.ValueScaleType.Category)
                    continue;
                group
                ._traverseCartesianSeriesView<IEventState>(
                (series, state) =>
                {
                    foreach (var pointView in series._getCartesianPointViews())
                    {
                        var xScaleValue = group._getXScaleValue(pointView);
                        if (!xScaleValue.HasValue)
                            continue;
                        double xValue = xScaleValue.Value;
                        // Exact-equality dedup keeps equal X values from producing a zero gap.
                        if (ArrayExtensions.indexOf(values, xValue) >= 0)
                            continue;
                        ArrayExtensions.Push(values, new double[] { xValue });
                    }
                },
                null);
            }

            // Ascending sort, so each neighbour pair differs by a non-negative amount.
            ArrayExtensions.Sort(values, new Func<double, double, double>((v1, v2) => v1 - v2));
            Nullable<double> prevDataDistance = default(Nullable<double>);
            for (var i = 0; i < values.Count - 1; i += 1)
            {
                double distance = MathHelper.abs(new Nullable<double>(
                ArrayExtensions.Get(values, i + 1) - ArrayExtensions.Get(values, i)));
                if (prevDataDistance.HasValue)
                {
                    // Keeps the previous gap unless this one is strictly smaller.
                    if (!(prevDataDistance.Value > distance))
                        continue;
                }

                prevDataDistance = new Nullable<double>(distance);
            }

            return prevDataDistance;
        }

        public IAxisView _horizontalAxisView(
        )
        {
            return horizontalAxisView;
        }

        public IAxisView _verticalAxisView(
        )
        {
            return verticalAxisView;
        }

        /// <summary>
        /// Maps the X role onto the horizontal or vertical view according to _isSwapedAxes;
        /// _yAxisView does the opposite. Both return null before _attachCoordinateSystem has stored
        /// the views.
        /// </summary>
        public IAxisView _xAxisView(
        )
        {
            return !_isSwapedAxes() ? _horizontalAxisView(
            ) : _verticalAxisView(
            );
        }

        public IAxisView _yAxisView(
        )
        {
            return !_isSwapedAxes() ? _verticalAxisView(
            ) : _horizontalAxisView(
            );
        }

        public IPoint _getCenter(
        )
        {
            return center;
        }

        public void _setCenter(
        IPoint center)
        {
            this.center = center;
        }

        /// <summary>
        /// In radial and polygonal modes an explicit center from _setCenter wins. Otherwise the
        /// result is the plot rectangle's left edge plus its width divided by the loader value at
        /// index 16; _cy does the same with the top edge and height.
        /// </summary>
        public double _cx(
        )
        {
            var mode =
            GetAxisMode();
            if (mode == DvOptions.AxisMode.Radial || mode == DvOptions.AxisMode.Polygonal)
            {
                if (_getCenter() != null)
                    return _getCenter().X;
            }

            return _rectangle().Left + _rectangle().width / ChartDataLoader.GetDoubleValue(16);
        }

        public double _cy(
        )
        {
            var mode =
            GetAxisMode();
            if (mode == DvOptions.AxisMode.Radial || mode == DvOptions.AxisMode.Polygonal)
            {
                if (_getCenter() != null)
                    return _getCenter().Y;
            }

            return _rectangle().Top + _rectangle().height / ChartDataLoader.GetDoubleValue(16);
        }

        /// <summary>
        /// Combines every addition view's range padding into the axis padding: the first entry of
        /// each pair goes through MathHelper.smaller and the second through MathHelper.larger. The
        /// combined pairs are written back to the scale models. Views without the padding interface
        /// are skipped, and each view prepares its padding against the render surface before being
        /// read.
        /// </summary>
        private void ApplyAdditionViewPadding(
        IRenderSurface context)
        {
            var xRangePadding = _xAxisView()._scaleModel._getRangePadding();
            var yRangePadding = _yAxisView()._scaleModel._getRangePadding();

            _traverseAdditionView<IEventState>(
            (additionView, state) =>
            {
                var cf1 = additionView.queryInterface("_cf1") as IRangePadding;
                if (cf1 == null)
                    return;
                cf1._preparePadding(context);
                var xPadding = cf1._xRangePadding();
                if (xPadding != null)
                {
                    ArrayExtensions.Set(xRangePadding, 0, MathHelper.smaller(ArrayExtensions.Get(xRangePadding, 0), ArrayExtensions.Get(xPadding, 0)));
                    ArrayExtensions.Set(xRangePadding, 1, MathHelper.larger(ArrayExtensions.Get(xRangePadding, 1), ArrayExtensions.Get(xPadding, 1)));
                }

                var yPadding = cf1._yRangePadding();
                if (yPadding != null)
                {
                    ArrayExtensions.Set(yRangePadding, 0, MathHelper.smaller(ArrayExtensions.Get(yRangePadding, 0), ArrayExtensions.Get(yPadding, 0)));
                    ArrayExtensions.Set(yRangePadding, 1, MathHelper.larger(ArrayExtensions.Get(yRangePadding, 1), ArrayExtensions.Get(yPadding, 1)));
                }
            },
            null);
            _xAxisView()._scaleModel
            ._setRangePadding(xRangePadding);
            _yAxisView()._scaleModel
            ._setRangePadding(yRangePadding);
        }

        /// <summary>
        /// Each group view sets up its own axes; subclasses may add more work.
        /// </summary>
        public virtual void _initAxis(
        )
        {
            foreach (var view in GetGroupViews())
                view
                ._initAxis();
        }

        /// <summary>
        /// The order matters: padding is reset to a pair of loader zero values, then addition views
        /// widen it, then ApplyScaleSettings may raise either side. Skipping the reset would let
        /// padding from a previous pass carry over.
        /// </summary>
        public void _initAxisScale(
        IRenderSurface context)
        {
            var xAxisView = _xAxisView();
            var yAxisView = _yAxisView();
            xAxisView._scaleModel
            ._setRangePadding(
            new List<double>()
            {
                ChartDataLoader.GetDoubleValue(0),
                ChartDataLoader.GetDoubleValue(0)
            });
            yAxisView._scaleModel
            ._setRangePadding(
            new List<double>()
            {
                ChartDataLoader.GetDoubleValue(0),
                ChartDataLoader.GetDoubleValue(0)
            });
            ApplyAdditionViewPadding(
            context);
            ApplyScaleSettings(
            );
        }

        /// <summary>
        /// Only for plots on straight axes clipped in Fit mode. It measures, in pixels, how far
        /// each point's symbol would spill past the ends of each axis range and raises the range
        /// padding just enough to fit the worst spill on each side. Domain padding, reversal and
        /// range direction are changed temporarily to measure and restored at the end.
        /// </summary>
        protected virtual void ApplyScaleSettings(
        )
        {
            if (GetAxisMode() != DvOptions.AxisMode.Cartesian)
                return;
            if (GetClippingMode() != DvOptions.ClippingMode.Fit)
                return;
            double zero = ChartDataLoader.GetDoubleValue(0);
            double unset = ChartDataLoader.GetDoubleValue(2);
            var xAxisView = _xAxisView();
            var yAxisView = _yAxisView();
            // Domain padding, reversal flags and ranges are saved so they can be restored once
            // measuring is done; if this method leaves early after this point, the axes stay in
            // their temporary state.
            var xDomainPadding = xAxisView._scaleModel._getDomainPadding();
            var xReversed = xAxisView._scaleModel._getReversed();
            var yReversed = yAxisView._scaleModel._getReversed();
            xAxisView._scaleModel
            ._setDomainPadding(new List<double>() { zero, zero });
            xAxisView._scaleModel
            ._setReversed(false);
            yAxisView._scaleModel
            ._setReversed(false);
            var xRange = xAxisView._scaleModel._getRange();
            var yRange = yAxisView._scaleModel._getRange();
            var xRangeBackup = ArrayExtensions.slice(xRange);
            var yRangeBackup = ArrayExtensions.slice(yRange);
            // With swapped axes both pixel ranges are flipped so the low-value end stays at index
            // 0 of xRange during measurement.
            if (_isSwapedAxes())
            {
                ArrayExtensions.reverse(xRange);
                ArrayExtensions.reverse(yRange);
                xAxisView._scaleModel
                ._setRange(xRange);
                yAxisView._scaleModel
                ._setRange(yRange);
            }

            // Missing bounds fall back to `zero`, which keeps the span arithmetic defined.
            var xValueRange = xAxisView._scaleModel._scale._valueRange();
            var yValueRange = yAxisView._scaleModel._scale._valueRange();
            double xMax = xValueRange.MaxValue.HasValue ? xValueRange.MaxValue.Value : zero;
            double xMin = xValueRange.MinValue.HasValue ? xValueRange.MinValue.Value : zero;
            double yMax = yValueRange.MaxValue.HasValue ? yValueRange.MaxValue.Value : zero;
            double yMin = yValueRange.MinValue.HasValue ? yValueRange.MinValue.Value : zero;

            double xSpan = xMax - xMin;
            double ySpan = yMax - yMin;
            double xMinPadding = zero;
            double xMaxPadding = zero;
            double yMinPadding = zero;
            double yMaxPadding = zero;
            double xLowDistance = unset;
            double xHighDistance = unset;
            double yLowDistance = unset;
            double yHighDistance = unset;
            double xLowSize = unset;
            double xHighSize = unset;
            double yLowSize = unset;
            double yHighSize = unset;
            double xLowOverflow = zero;
            double xHighOverflow = zero;
            double yLowOverflow = zero;
            double yHighOverflow = zero;

            // For each side the loop keeps the point with the largest overflow, that point's half
            // size and its data distance from that end of the value range.
            foreach (var group in GetGroupViews())
            {
                foreach (var series in group._getCartesianSeriesViews())
                {
                    foreach (var pointView in series._getCartesianPointViews())
                    {
                        // Points already flagged as outside the axes are ignored; their symbols
                        // are clipped anyway.
                        if (pointView.valueIsOutOfAxesRange)
                            continue;

                        var legendSize = pointView._getLegendSize();
                        double symbolSize = pointView._getStyleSymbolSize();
                        double? pointSize = legendSize.HasValue
                        ? new Nullable<double>(symbolSize * legendSize.Value)
                        : new Nullable<double>(symbolSize);
                        // Symbol size, multiplied by the legend size when present, is scaled by
                        // the loader value at index 29 to get the extent used against each edge.
                        double halfSize = pointSize.Value * ChartDataLoader.GetDoubleValue(29);

                        // A pixel range whose two ends are equal cannot be measured, so the X
                        // checks are skipped for that axis.
                        if (ArrayExtensions.Get(xRange, 0) != ArrayExtensions.Get(xRange, 1))
                        {
                            var xScaleValue = group._getXScaleValue(pointView);
                            double xValue = xScaleValue.HasValue ? xScaleValue.Value : zero;
                            var xPixel = xAxisView._scaleModel._value(new Nullable<double>(xValue));
                            double xPixelValue = xPixel.HasValue ? xPixel.Value : zero;
                            double fromMin = xValue - xMin;
                            double toMax = xMax - xValue;
                            double lowGap = xPixelValue - ArrayExtensions.Get(xRange, 0);
                            double highGap = ArrayExtensions.Get(xRange, 1) - xPixelValue;
                            // Overflow is the half size minus the free pixels between the point
                            // and that edge; a positive amount means the symbol crosses the edge.
                            if (halfSize - lowGap > xLowOverflow)
                            {
                                xLowDistance = fromMin;
                                xLowSize = halfSize;
                                xLowOverflow = halfSize - lowGap;
                            }

                            if (halfSize - highGap > xHighOverflow)
                            {
                                xHighDistance = toMax;
                                xHighSize = halfSize;
                                xHighOverflow = halfSize - highGap;
                            }
                        }

                        // These values start as the `unset` loader value and are only replaced
                        // when the Y pixel range is not degenerate.
                        double yFromMin = unset;
                        double yToMax = unset;
                        double yLowGap = unset;
                        double yHighGap = unset;
                        if (ArrayExtensions.Get(yRange, 0) != ArrayExtensions.Get(yRange, 1))
                        {
                            var displayValue = pointView._getDisplayValue();
                            Nullable<double> value = default(Nullable<double>);
                            // The larger of the stacked previous value and the point's own value
                            // is measured, so the point's upper extent is the one checked.
                            if (displayValue.previous.HasValue)
                                value = new Nullable<double>(displayValue.previous.Value);
                            if (displayValue.value.HasValue)
                                value = new Nullable<double>(MathHelper.max(new Nullable<double>[]
                                {
                                    new Nullable<double>(displayValue.value.Value),
                                    value
                                }));
                            var yPixel = yAxisView._scaleModel._value(value);
                            double yPixelValue = yPixel.HasValue ? yPixel.Value : zero;
                            // A point with no value is measured at the `zero` value for the data
                            // distances.
                            if (!value.HasValue)
                                value = new Nullable<double>(zero);
                            yFromMin = value.Value - yMin;
                            yToMax = yMax - value.Value;
                            // The Y gaps are taken as range[0] minus the pixel and the pixel minus
                            // range[1], the reverse order of the X gaps.
                            yLowGap = ArrayExtensions.Get(yRange, 0) - yPixelValue;
                            yHighGap = yPixelValue - ArrayExtensions.Get(yRange, 1);
                        }

                        if (halfSize - yLowGap > yLowOverflow)
                        {
                            yLowDistance = yFromMin;
                            yLowSize = halfSize;
                            yLowOverflow = halfSize - yLowGap;
                        }

                        if (halfSize - yHighGap > yHighOverflow)
                        {
                            yHighDistance = yToMax;
                            yHighSize = halfSize;
                            yHighOverflow = halfSize - yHighGap;
                        }
                    }
                }
            }

            // Overflow on both ends of X: the two paddings interact because padding one side
            // compresses the spacing of points on the other, so they are solved together.
            if (xLowOverflow != zero && xHighOverflow != zero)
            {
                double xPixelSpan = MathHelper.abs(new Nullable<double>(ArrayExtensions.Get(xRange, 1) - ArrayExtensions.Get(xRange, 0)));
                // When the two distances add up to the whole span, the system below has a zero
                // determinant, so the sizes are used directly as padding.
                if (xLowDistance + xHighDistance == xSpan)
                {
                    xMinPadding = xLowSize;
                    xMaxPadding = xHighSize;
                }
                else
                {
                    // Solves the pair of linear conditions that put the low point exactly its half
                    // size in from the low edge and the high point its half size in from the high
                    // edge. The pixel span left after both paddings is shared in proportion to
                    // data distance.
                    double padding =
                    (xSpan * xLowSize * (xSpan - xHighDistance)
                    - (xPixelSpan * (xSpan - xHighDistance) - xSpan * xHighSize + xPixelSpan * xHighDistance) * xLowDistance)
                    / ((xSpan - xLowDistance) * (xSpan - xHighDistance) - xLowDistance * xHighDistance);
                    if (padding > xMinPadding)
                        xMinPadding = padding;
                    padding =
                    (xSpan * xHighSize * (xSpan - xLowDistance)
                    - (xPixelSpan * (xSpan - xLowDistance) - xSpan * xLowSize + xPixelSpan * xLowDistance) * xHighDistance)
                    / ((xSpan - xLowDistance) * (xSpan - xHighDistance) - xLowDistance * xHighDistance);
                    if (padding > xMaxPadding)
                        xMaxPadding = padding;
                }
            }
            else if (xLowOverflow != zero)
            {
                // One-sided case: the point already sits pixelSpan × distance / span pixels from
                // the edge, so padding supplies the rest. For example, size 6, pixel span 200,
                // distance 1 and span 100 give 6 - 2 = 4.
                double padding = xLowSize
                - MathHelper.abs(new Nullable<double>(ArrayExtensions.Get(xRange, 1) - ArrayExtensions.Get(xRange, 0)))
                * xLowDistance / xSpan;
                if (padding > xMinPadding)
                    xMinPadding = padding;
            }
            else if (xHighOverflow != zero)
            {
                double padding = xHighSize
                - MathHelper.abs(new Nullable<double>(ArrayExtensions.Get(xRange, 1) - ArrayExtensions.Get(xRange, 0)))
                * xHighDistance / xSpan;
                if (padding > xMaxPadding)
                    xMaxPadding = padding;
            }

            // Y counterpart of the X padding solve, using the same formulas with the Y sizes,
            // distances and span.
            if (yLowOverflow != zero && yHighOverflow != zero)
            {
                double yPixelSpan = MathHelper.abs(new Nullable<double>(ArrayExtensions.Get(yRange, 0) - ArrayExtensions.Get(yRange, 1)));
                if (yLowDistance + yHighDistance == ySpan)
                {
                    yMinPadding = yLowSize;
                    yMaxPadding = yHighSize;
                }
                else
                {
                    double padding =
                    (ySpan * yLowSize * (ySpan - yHighDistance)
                    - (yPixelSpan * (ySpan - yHighDistance) - ySpan * yHighSize + yPixelSpan * yHighDistance) * yLowDistance)
                    / ((ySpan - yLowDistance) * (ySpan - yHighDistance) - yLowDistance * yHighDistance);
                    if (padding > yMinPadding)
                        yMinPadding = padding;
                    padding =
                    (ySpan * yHighSize * (ySpan - yLowDistance)
                    - (yPixelSpan * (ySpan - yLowDistance) - ySpan * yLowSize + yPixelSpan * yLowDistance) * yHighDistance)
                    / ((ySpan - yLowDistance) * (ySpan - yHighDistance) - yLowDistance * yHighDistance);
                    if (padding > yMaxPadding)
                        yMaxPadding = padding;
                }
            }
            else if (yLowOverflow != zero)
            {
                double padding = yLowSize
                - MathHelper.abs(new Nullable<double>(ArrayExtensions.Get(yRange, 0) - ArrayExtensions.Get(yRange, 1)))
                * yLowDistance / ySpan;
                if (padding > yMinPadding)
                    yMinPadding = padding;
            }
            else if (yHighOverflow != zero)
            {
                double padding = yHighSize
                - MathHelper.abs(new Nullable<double>(ArrayExtensions.Get(yRange, 0) - ArrayExtensions.Get(yRange, 1)))
                * yHighDistance / ySpan;
                if (padding > yMaxPadding)
                    yMaxPadding = padding;
            }

            // Existing padding is only raised, never lowered, so padding that addition views
            // already set in _initAxisScale is kept.
            var xPaddingBase = xAxisView._scaleModel
            ._getRangePadding();
            if (xPaddingBase != null && xMinPadding > ArrayExtensions.Get(xPaddingBase, 0))
            {
                ArrayExtensions.Set(xPaddingBase, 0, xMinPadding);
            }

            if (xPaddingBase != null && xMaxPadding > ArrayExtensions.Get(xPaddingBase, 1))
            {
                ArrayExtensions.Set(xPaddingBase, 1, xMaxPadding);
            }

            xAxisView._scaleModel
            ._setRangePadding(xPaddingBase);
            var yPaddingBase = yAxisView._scaleModel
            ._getRangePadding();
            if (yPaddingBase != null && yMinPadding > ArrayExtensions.Get(yPaddingBase, 0))
            {
                ArrayExtensions.Set(yPaddingBase, 0, yMinPadding);
            }

            if (yPaddingBase != null && yMaxPadding > ArrayExtensions.Get(yPaddingBase, 1))
            {
                ArrayExtensions.Set(yPaddingBase, 1, yMaxPadding);
            }

            yAxisView._scaleModel
            ._setRangePadding(yPaddingBase);
            // Restores the domain padding, reversal and ranges saved before measurement.
            xAxisView._scaleModel
            ._setDomainPadding(xDomainPadding);
            xAxisView._scaleModel
            ._setReversed(xReversed);
            yAxisView._scaleModel
            ._setReversed(yReversed);
            xAxisView._scaleModel
            ._setRange(xRangeBackup);
            yAxisView._scaleModel
            ._setRange(yRangeBackup);
        }

        public IRegion _getClippingRegion(
        )
        {
            return GetClipRegion();
        }

        /// <summary>
        /// Returns null unless some point is out of range while axis limits are in play.
        /// Straight-axis plots use the union of the axis rectangles; other modes use the bounds of
        /// the radial donut path, or null when there is no such path.
        /// </summary>
        public IRectangle _getOutlineRectangle(
        )
        {
            if (!HasOutOfRangePoints())
            {
                return null;
            }

            if (GetAxisMode() == DvOptions.AxisMode.Cartesian)
            {
                return GetUnionOutlineRectangle();
            }

            var path = GetPathOutlineRectangle();
            if (path != null)
                return PathBoundRectangleBuilder._defaultPathBoundRectangleBuilder
                ._buildPathBoundRectangle(path);
            return null;
        }

        /// <summary>
        /// Unions a rectangle per group built from the horizontal axis's left edge and width and
        /// the vertical axis's top edge and height. Outside Clip mode the union is then grown to
        /// cover visible point outlines.
        /// </summary>
        protected IRectangle GetUnionOutlineRectangle(
        )
        {
            IRectangle allrect = null;
            foreach (var view in GetGroupViews())
            {
                IAxisView xAxisView = view._horizontalAxisView();
                IAxisView yAxisView = view._verticalAxisView();
                IRectangle rect = new Rectangle(
                xAxisView._rectangle().Left,
                yAxisView._rectangle().Top,
                xAxisView._rectangle().width,
                yAxisView._rectangle().height);
                if (allrect == null)
                {
                    allrect = rect;
                }
                else
                {
                    allrect = RectangleUtil._unionOfRectangles(new IRectangle[] { rect, allrect });
                }
            }

            if (GetClippingMode() != DvOptions.ClippingMode.Clip)
            {
                return ExtendOutlineRectangle(allrect);
            }

            return allrect;
        }

        /// <summary>
        /// Only a horizontal axis view that is an IRadialAxisLayout yields a path. The inner radius
        /// is its inner radius ratio times the radius, and the path is a donut segment from the
        /// start angle across the sweep.
        /// </summary>
        protected IPath GetPathOutlineRectangle(
        )
        {
            var hor = _horizontalAxisView();
            if (hor is IRadialAxisLayout polarAxis)
            {
                double innerRadius = polarAxis._innerRadius * polarAxis._radius;
                double radius = polarAxis._radius;
                double startAngle = polarAxis._startAngle();
                double sweepAngle = polarAxis._sweep;
                double cyValue = polarAxis.CenterY;
                double cxValue = polarAxis.CenterX;
                return ChartPathBuilder._defaultPathBuilder
                ._buildDonutSegment(
                cxValue,
                cyValue,
                radius,
                innerRadius,
                startAngle,
                sweepAngle);
            }

            return null;
        }

        /// <summary>
        /// Grows the region to include the outline of each visible, in-range point that intersects
        /// the plot rectangle; points wholly outside the plot rectangle do not widen it. The
        /// RectangleArgs instance carries the growing union through the traversal.
        /// </summary>
        protected virtual IRectangle ExtendOutlineRectangle(
        IRectangle drawingRegion)
        {
            var plotRectangle = _rectangle();
            var bounds = new RectangleArgs(drawingRegion);
            foreach (var view in GetGroupViews())
            {
                view
                ._traverseCartesianSeriesView<IEventState>(
                (series, state) =>
                {
                    foreach (var pointView in series._getCartesianPointViews())
                    {
                        if (!pointView._isVisible())
                            continue;
                        var outline = pointView._getOutlineRectangle();
                        if (pointView.valueIsOutOfAxesRange)
                            continue;
                        if (outline.intersectsWith(plotRectangle))
                        {
                            bounds._rectangle = RectangleUtil._unionOfRectangles(new IRectangle[] { bounds._rectangle, outline });
                        }
                    }
                },
                bounds);
            }

            return bounds._rectangle;
        }

        /// <summary>
        /// True only when some point is flagged out of range and some limit exists: an explicit min
        /// or max on either axis definition, or a point whose filtered type equals the enum's
        /// default value. The loop stops as soon as both have been seen.
        /// </summary>
        private bool HasOutOfRangePoints(
        )
        {
            var hor = _horizontalAxisView();
            var ver = _verticalAxisView();
            bool hasLimits = false;
            if (hor != null)
            {
                if (hor._getDefinition()._option.max != null
                || hor._getDefinition()._option.min != null)
                {
                    hasLimits = true;
                }
            }

            if (ver != null)
            {
                if (ver._getDefinition()._option.max != null
                || ver._getDefinition()._option.min != null)
                {
                    hasLimits = true;
                }
            }

            bool hasOutOfRange = false;
            foreach (var group in GetGroupViews())
            {
                foreach (var series in group._getCartesianSeriesViews())
                {
                    foreach (var pointView in series._getCartesianPointViews())
                    {
                        if (pointView._dataScaleFilteredType == default(GDL._DataScaleFilteredType))
                        {
                            hasLimits = true;
                        }

                        if (pointView.valueIsOutOfAxesRange)
                        {
                            hasOutOfRange = true;
                        }

                        if (hasLimits & hasOutOfRange)
                            return true;
                    }
                }
            }

            return hasOutOfRange & hasLimits;
        }

        /// <summary>
        /// Outside Clip mode there is no clip region unless out-of-range points need one; Clip mode
        /// always builds one. Straight axes give a rectangle region from the union outline, and
        /// other modes give a region from the radial path.
        /// </summary>
        protected override IRegion GetClipRegion(
        )
        {
            IRegion cs = null;
            if (GetClippingMode() != DvOptions.ClippingMode.Clip)
            {
                if (!HasOutOfRangePoints())
                    return cs;
            }

            if (GetAxisMode() == DvOptions.AxisMode.Cartesian)
            {
                var outline = GetUnionOutlineRectangle();
                if (outline != null)
                {
                    cs = RegionBuilder.defaultRegionBuilder
                    .buildRectangleRegion(
                    outline.Left,
                    outline.Top,
                    outline.width,
                    outline.height);
                }
            }
            else
            {
                var temp = GetPathOutlineRectangle();
                cs = RegionBuilder.defaultRegionBuilder
                .buildPathRegion(
                temp);
            }

            return cs;
        }

        /// <summary>
        /// Content drawing here only flushes the adorner renderer; the point views and visual views
        /// are drawn in Draw.
        /// </summary>
        protected override void RenderContent(
        IRenderSurface context,
        IRenderState options)
        {
            _adornerRenderer_._flush(
            context, options);
        }

        /// <summary>
        /// Point backgrounds are drawn first for every series, so every later visual view is drawn
        /// over them. The visual views are then sorted in place by the definition's comparer and
        /// rendered in that order.
        /// </summary>
        public override void Draw(
        IRenderSurface context,
        IRenderState options)
        {
            foreach (var view in GetGroupViews())
                view
                ._traverseCartesianSeriesView<IEventState>(
                (series, state) =>
                {
                    foreach (var pointView in series._getCartesianPointViews())
                        pointView._renderBackground(context, options);
                },
                null);

            var views = _visualViews;
            int i = 0;
            ArrayExtensions.Sort(
            views,
            new Func<IView, IView, double>(
            (v1, v2) =>
            _plotDefinition_
            ._visualViewOrderComparer
            ._compare(
            v1, v2)));
            for (; i < views.Count; ++i)
                ArrayExtensions.Get(views, i)
                ._render(
                context, options);
        }

        /// <summary>
        /// Answers the "_" + "pov" id with this plot and passes every other id to the base class.
        /// </summary>
        public override IInterfaceQuery queryInterface(
        string id)
        {
            if (id == "_" + "pov")
                return this;
            return
            base
            .queryInterface(
            id);
        }

        /// <summary>
        /// Percentage mode needs both the Y axis option's percentage flag to be true and its scale
        /// type to be Percentage; a missing Y axis view or scale option means false.
        /// </summary>
        public bool _isPercentage(
        )
        {
            var yAxisView = _yAxisView();
            if (yAxisView == null)
            {
                return false;
            }

            var option = yAxisView._getDefinition()._option;
            if (option.percentage.HasValue && option.percentage.Value)
            {
                if (option.scale != null)
                {
                    if (option.scale.type == DvOptions.ValueScaleType.Percentage)
                        return true;
                }
            }

            return false;
        }

        public bool _isStack(
        )
        {
            return _plotDefinition_._isStack(
            );
        }

        /// <summary>
        /// Built on first use with a null first argument and the plot's plugin collection, then
        /// reused.
        /// </summary>
        public IFormatter _stringFormatting(
        )
        {
            if (stringFormatter == null)
                stringFormatter =
                StringFormatBuilders._defaultBuildInstringFormatBuilders(
                )
                ._stringFormating(
                null, _plotDefinition_._pluginCollection);
            return stringFormatter;
        }

        public ICartesianPlotDefinition _getCartesianPlotDefinition()
        {
            return _plotDefinition_;
        }

        public ICartesianPlotDataModel _getCartesianPlotDataModel()
        {
            return _plotDataModel_;
        }

        protected DvOptions.AxisMode GetAxisMode(
        )
        {
            return _plotDefinition_._getAxisMode(
            );
        }

        /// <summary>
        /// Visits each group view through the shared array traverser, building the group views
        /// first if needed.
        /// </summary>
        public void _traverseCartesianGroupView<TContext>(
        IViewVisitor<ICartesianGroupView, TContext> callback,
        TContext context)
        where TContext
        :
        IEventState
        {
            ViewArrayTraverser._traverseViewArray<ICartesianGroupView, T1, TContext>(
            callback, GetGroupViews(), context);
        }

        /// <summary>
        /// The flat list is collected once on first call, in group, series and point order, and a
        /// view of it is returned afterwards. Point views added to series after that first call do
        /// not appear.
        /// </summary>
        public List<ICartesianPointView> _getCartesianPointViews(
        )
        {
            if (cartesianPointViews == null)
            {
                cartesianPointViews = new List<ICartesianPointView>();
                foreach (var view in GetGroupViews())
                    view
                    ._traverseCartesianSeriesView<IEventState>(
                    CollectPointViews, null);
            }

            return ArrayExtensions.asArray<ICartesianPointView>(
            cartesianPointViews);
        }

        /// <summary>
        /// A missing symbols option is read as false.
        /// </summary>
        public virtual bool showSymbol(
        )
        {
            return EnumHelpers
            ._toNonNullBoolean(
            _plotDefinition_._plotConfigOption.symbols, false);
        }

        public override List<IChartPointView> _getPointViews(
        )
        {
            return ArrayExtensions.asArray<IChartPointView>(
            _getCartesianPointViews(
            ));
        }

        /// <summary>
        /// Visits every point view of every series of every group, passing each level's state down
        /// to the next, so the callback sees the state the series traversal produced.
        /// </summary>
        public override void _traversePointView<TContext>(IViewVisitor<IChartPointView, TContext> callback, TContext context)
        {
            this._traverseCartesianGroupView<TContext>(
            (group, groupState) =>
            group
            ._traverseCartesianSeriesView<TContext>(
            (series, seriesState) =>
            series
            ._traverseCartesianPointView<TContext>(
            (pointView, pointState) =>
            callback(
            pointView, pointState),
            seriesState),
            groupState),
            context);
        }

        /// <summary>
        /// Stops at the first group reporting a selected point view.
        /// </summary>
        public override bool _hasSelectedPointView()
        {
            foreach (var view in GetGroupViews())
                if (view._hasSelectedPointView())
                    return true;
            return false;
        }

        /// <summary>
        /// Builds a new list on every read: one series model per series across all groups, skipping
        /// series the conversion returns null for.
        /// </summary>
        public List<IAxesSeries> seriesList
        {
            get
            {
                var result = new List<IAxesSeries>();
                foreach (var view in GetGroupViews())
                {
                    view
                    ._traverseCartesianSeriesView<IEventState>(
                    (series, state) =>
                    {
                        IAxesSeries seriesModel =
                        ModelConversions
                        ._toCartesianSeriesModel(
                        series);
                        if (seriesModel != null)
                        {
                            ArrayExtensions.Push(result, new IAxesSeries[] { seriesModel });
                        }
                    },
                    null);
                }
                return result;
            }
        }

        /// <summary>
        /// Traversal callback for _getCartesianPointViews that appends one series' point views to
        /// the cached list; it relies on that list having been created just before.
        /// </summary>
        private void CollectPointViews(
        ICartesianSeriesView s,
        IEventState a)
        {
            foreach (var view in s._getCartesianPointViews())
            {
                ArrayExtensions.Push(
                cartesianPointViews,
                new ICartesianPointView[]
                {
                    view
                });
            }
        }
    }
}
