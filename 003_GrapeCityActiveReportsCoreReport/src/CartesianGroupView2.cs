/*
 * Builds and manages the per-series views of one cartesian or radial chart group, and ties them to
 * the axes of the plot's coordinate system. Most state queries, such as offsets, center, stacking
 * and swapped axes, are forwarded to the owning plot view. The axes must be attached through
 * _attachCoordinateSystem before _initAxis, scale-value lookups or point mapping, because those
 * read HorizontalAxis and VerticalAxis. _initAxis widens the x domain padding and then flags each
 * point view whose x or y values fall outside the axis minimum and maximum. Series views are
 * created once, on first need, from the group's filtered series list and reused afterwards.
 */
using DCO = GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;
    internal abstract class CartesianGroupView2<TPlot, TSeries> : ChartElement3<TPlot>, ICartesianGroupView, IView, IInterfaceQuery, global::CartesianGroupView2
       where TPlot : ICartesianPlotView
       where TSeries : ICartesianSeriesView
    {
        /// <summary>
        /// Lazily filled cache of series views; stays null until BuildSeriesViews first runs, then
        /// is never rebuilt.
        /// </summary>
        private List<TSeries> _seriesViews;
        /// <summary>
        /// Set only by _attachCoordinateSystem from the attached axis whose orientation is
        /// horizontal; null until then.
        /// </summary>
        protected IAxisView HorizontalAxis;
        protected IAxisView VerticalAxis;
        protected readonly ICartesianGroupDataModel GroupDataModel;
        /// <summary>
        /// Factory for one series view; a null result drops that series. The int is the count of
        /// views accepted so far.
        /// </summary>
        protected abstract TSeries CreateSeriesView(ICartesianSeriesDataModel a, int b);
        public CartesianGroupView2(TPlot a, ICartesianGroupDataModel b)
            : base(a)
        {
            this.GroupDataModel = b;
        }
        protected DCO.AxisMode GetAxisMode()
        {
            var a = (ICartesianPlotView)Owner;
            return a._getCartesianPlotDefinition()._getAxisMode();
        }
        protected bool IsSwappedAxes()
        {
            var a = (ICartesianPlotView)Owner;
            return a._isSwapedAxes();
        }
        /// <summary>
        /// Example: for series models A, B, C where B yields null, A gets index 0, B is offered 1
        /// and dropped, and C also gets 1, so indexes stay dense.
        /// </summary>
        protected List<TSeries> BuildSeriesViews()
        {
            if (_seriesViews == null)
            {
                _seriesViews = new List<TSeries>();
                foreach (var a in GroupDataModel._filteredSeriesList())
                {
                    var b = CreateSeriesView(a, _seriesViews.Count);
                    if (b != null)
                    {
                        _seriesViews.Add(b);
                    }
                }
            }
            return _seriesViews;
        }
        public IAxisView _horizontalAxisView()
        {
            return HorizontalAxis;
        }
        public IAxisView _verticalAxisView()
        {
            return VerticalAxis;
        }
        /// <summary>
        /// With swapped axes the X axis is the vertical one and Y the horizontal one; otherwise
        /// they match orientation.
        /// </summary>
        public IAxisView _xAxisView()
        {
            return IsSwappedAxes() ?
               _verticalAxisView() :
               _horizontalAxisView();
        }
        public IAxisView _yAxisView()
        {
            return IsSwappedAxes() ?
               _horizontalAxisView() :
               _verticalAxisView();
        }
        public double? _getXOffset()
        {
            var a = (ICartesianPlotView)Owner;
            return a._getXOffset();
        }
        public double? _getYOffset()
        {
            var a = (ICartesianPlotView)Owner;
            return a._getYOffset();
        }
        public bool _reversed()
        {
            var a = (ICartesianPlotView)Owner;
            return a._reversed();
        }
        public double CenterX()
        {
            var a = (ICartesianPlotView)Owner;
            return a._cx();
        }
        public double CenterY()
        {
            var a = (ICartesianPlotView)Owner;
            return a._cy();
        }
        public bool _isPercentage()
        {
            var a = (ICartesianPlotView)Owner;
            return a._isPercentage();
        }
        public bool _isStack()
        {
            var a = (ICartesianPlotView)Owner;
            return a._isStack();
        }
        /// <summary>
        /// Only acts when the plot's coordinate system view is an ICartesianCoordinateSystem; any
        /// other result, or null, leaves the axes unchanged.
        /// </summary>
        public virtual void _attachCoordinateSystem(List<IAxis2> a)
        {
            var b = ((ICartesianPlotView)Owner)._getLayoutView()._coordinateSystemView(((ICartesianPlotView)Owner)._getDefinition().coordinateSystemDefinition);
            if (b != null)
            {
                if (b is ICartesianCoordinateSystem)
                {
                    var c = b as ICartesianCoordinateSystem;
                    // Both an X and a Y axis must be present in the list, otherwise the plot
                    // definition is rejected with ChartTypeException.
                    var d = a.Find(axis => axis.type == DCO.AxisType.X);
                    var e = a.Find(axis => axis.type == DCO.AxisType.Y);
                    if (d == null)
                    {
                        throw new ChartTypeException(ErrorCode.InvalidCartesianPlotDefinition);
                    }
                    if (e == null)
                    {
                        throw new ChartTypeException(ErrorCode.InvalidCartesianPlotDefinition);
                    }
                    var f = _getCartesianPlotView()._getDefinition();
                    // Mirror groups pass their forward-direction flag to axis attachment; other
                    // groups pass null.
                    var g = (GroupDataModel is IMirrorGroupDataModel) ? (bool?)(GroupDataModel as IMirrorGroupDataModel)._isForwardDirection() : null;
                    var h = c._attachAxisView(d, f, g);
                    var i = c._attachAxisView(e, f, g);
                    // Each attached axis is assigned by its own orientation, so if both come back
                    // with the same orientation the second one wins and the other slot keeps its
                    // earlier value.
                    if (h != null)
                    {
                        if (h._getDefinition()._orientation == Orientation.Horizontal)
                        {
                            HorizontalAxis = h;
                        }
                        else if (h._getDefinition()._orientation == Orientation.Vertical)
                        {
                            VerticalAxis = h;
                        }
                    }
                    if (i != null)
                    {
                        if (i._getDefinition()._orientation == Orientation.Horizontal)
                        {
                            HorizontalAxis = i;
                        }
                        else if (i._getDefinition()._orientation == Orientation.Vertical)
                        {
                            VerticalAxis = i;
                        }
                    }
                    // Under swapped axes the horizontal axis takes the group's Y dimension and the
                    // vertical axis takes X.
                    var j = IsSwappedAxes();
                    var k = j ? GroupDataModel._y() : GroupDataModel._x();
                    var l = j ? GroupDataModel._x() : GroupDataModel._y();
                    if (HorizontalAxis != null)
                    {
                        // In Cartesian mode a mirror group feeds the horizontal axis both its own
                        // dimension and its mirror group's, with the forward-direction flag set in
                        // between.
                        if (GroupDataModel is IMirrorGroupDataModel && GetAxisMode() == DCO.AxisMode.Cartesian)
                        {
                            var n = GroupDataModel as IMirrorGroupDataModel;
                            var o = j ? n._mirrorGroup._y() : n._mirrorGroup._x();
                            var p = HorizontalAxis;
                            p._applyDimension(k);
                            p._setIsForwardDirection(n._isForwardDirection());
                            p._applyDimension(o);
                        }
                        else
                        {
                            HorizontalAxis._applyDimension(k);
                        }
                    }
                    if (VerticalAxis != null)
                    {
                        if (GroupDataModel is IMirrorGroupDataModel)
                        {
                            // The vertical axis gets the mirrored treatment only outside Cartesian
                            // mode and without swapped axes; the early return then skips the plain
                            // dimension apply below.
                            if (GetAxisMode() != DCO.AxisMode.Cartesian)
                            {
                                if (!j)
                                {
                                    var n = GroupDataModel as IMirrorGroupDataModel;
                                    var q = j ? n._mirrorGroup._x() : n._mirrorGroup._y();
                                    var p = VerticalAxis;
                                    p._applyDimension(l);
                                    p._setIsForwardDirection(n._isForwardDirection());
                                    p._applyDimension(q);
                                    return;
                                }
                            }
                        }
                        VerticalAxis._applyDimension(l);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the point's previous and current display values, for example a stacked base and
        /// top; both are null when the point has no display value.
        /// </summary>
        public ItemView _getYScaleValue(ICartesianPointView a)
        {
            double? b = default;
            double? c = default;
            var d = a._getDisplayValue();
            if (d != null)
            {
                b = d.previous;
                c = d.value;
            }
            return new ItemView(b, c);
        }
        /// <summary>
        /// Linear and log scales return the raw x value only when its type check passes, date
        /// scales map a ScriptDate through the scale model, and every other case, including a
        /// failed check, falls back to the point's x value index.
        /// </summary>
        public double? _getXScaleValue(ICartesianPointView a)
        {
            var b = _xAxisView();
            var c = b != null ? b._scaleModel._scale : null;
            if (c is ILinearScale || c is ILogScale)
            {
                var d = a._getXValue();
                if (DoubleHelper.TypeOf(d) == TextResources.DecodeText("", 59418))
                {
                    return (double?)d;
                }
            }
            else if (c is IDateScale)
            {
                var e = a._getXValue();
                if (e != null)
                {
                    if (e.Value is ScriptDate)
                    {
                        return b._scaleModel._getActualValue(e.valueOf());
                    }
                }
            }
            return a._getXValueIndex();
        }
        public void _layout(IRenderSurface a, IRectangle b, IRenderState c)
        {
            LayoutCore(a, b, c);
        }
        protected void LayoutCore(IRenderSurface a, IRectangle b, IRenderState c)
        {
            LayoutSeriesViews(a, b, c);
        }
        /// <summary>
        /// Each series view is added to the plot's visual view list only if it is absent, so
        /// repeated layouts don't duplicate entries; every view is laid out with the same surface,
        /// rectangle and state.
        /// </summary>
        protected virtual void LayoutSeriesViews(IRenderSurface a, IRectangle b, IRenderState c)
        {
            var d = ((ICartesianPlotView)Owner)._visualViews;
            foreach (var e in BuildSeriesViews())
            {
                if (d.IndexOf(e) < 0)
                {
                    d.Add(e);
                }
                e._layout(a, b, c);
            }
        }
        public void _initAxis()
        {
            var a = _horizontalAxisView();
            var b = _verticalAxisView();
            // A radial horizontal axis is told about the vertical axis so the two can lay out
            // together.
            if (a is IRadialAxisView)
            {
                (a as IRadialAxisView)._setOtherAxisView(b);
            }
            var c = _xAxisView();
            var d = _yAxisView();
            // In polygonal and radial modes both axes are cast to IRadialAxisLayout and receive
            // the plot's start angle, inner radius and sweep; the sweep is converted from degrees
            // to radians, so 360 becomes 2π.
            if (GetAxisMode() == DCO.AxisMode.Polygonal || GetAxisMode() == DCO.AxisMode.Radial)
            {
                ((IRadialAxisLayout)c)._setStartAngleDegree(((ICartesianPlotView)Owner)._startAngle());
                ((IRadialAxisLayout)d)._setStartAngleDegree(((ICartesianPlotView)Owner)._startAngle());
                ((IRadialAxisLayout)c)._sweep = ((ICartesianPlotView)Owner)._sweep() * MathHelper.PI / 180;
                ((IRadialAxisLayout)d)._sweep = ((ICartesianPlotView)Owner)._sweep() * MathHelper.PI / 180;
                ((IRadialAxisLayout)c)._innerRadius = ((ICartesianPlotView)Owner)._innerRadius();
                ((IRadialAxisLayout)d)._innerRadius = ((ICartesianPlotView)Owner)._innerRadius();
            }
            // Padding is applied before the x minimum and maximum are read, so clipping uses the
            // padded range.
            ApplyDomainPadding();
            var e = c != null ? c._scaleModel._maximum : null;
            var f = c != null ? c._scaleModel._minimum : null;
            var g = d != null ? d._scaleModel._maximum : null;
            var h = d != null ? d._scaleModel._minimum : null;
            _clippingPointViews(f, e, h, g);
        }
        /// <summary>
        /// Raises each x domain padding entry to at least the plot's minimum or maximum padding.
        /// Example: padding [0.1, 0.3] with plot values 0.2 and 0.1 becomes [0.2, 0.3]. When the
        /// scale model has no padding nothing changes.
        /// </summary>
        protected void ApplyDomainPadding()
        {
            var a = _xAxisView();
            var b = a._scaleModel._getDomainPadding();
            if (b != null)
            {
                var c = (ICartesianPlotView)Owner;
                if (c._xMinPadding() > ArrayExtensions.Get(b, 0))
                {
                    ArrayExtensions.Set(b, 0, c._xMinPadding());
                }
                if (c._xMaxPadding() > ArrayExtensions.Get(b, 1))
                {
                    ArrayExtensions.Set(b, 1, c._xMaxPadding());
                }
                a._scaleModel._setDomainPadding(b);
            }
        }
        /// <summary>
        /// Arguments are x minimum, x maximum, y minimum and y maximum; a null bound is not
        /// checked.
        /// </summary>
        public void _clippingPointViews(double? a, double? b, double? c, double? d)
        {
            double? i = default;
            foreach (var e in BuildSeriesViews())
            {
                foreach (var f in e._getCartesianPointViews())
                {
                    // The flag is cleared first so a point that was out of range on an earlier
                    // pass can come back into range.
                    ResetOutOfAxesRange(f);
                    i = _getXScaleValue(f);
                    // An x value beyond either bound marks the point and skips the y check; for
                    // example, with x maximum 10 a point at x 12 is flagged. A null or NaN x value
                    // leaves only the y check.
                    if (i != null && !double.IsNaN((double) i))
                    {
                        if (b != null)
                        {
                            if (i > b)
                            {
                                f.valueIsOutOfAxesRange = true;
                                continue;
                            }
                        }
                        if (a != null)
                        {
                            if (i < a)
                            {
                                f.valueIsOutOfAxesRange = true;
                                continue;
                            }
                        }
                    }
                    f.valueIsOutOfAxesRange = IsOutOfRange(f._getYValues(true), c, d);
                }
            }
        }
        /// <summary>
        /// True as soon as any non-null value is above the maximum c or below the minimum b; null
        /// entries are skipped, and an empty list gives false.
        /// </summary>
        private bool IsOutOfRange(List<double?> a, double? b, double? c)
        {
            foreach (var e in a)
            {
                if (e == null)
                {
                    continue;
                }
                if (c != null && e > c)
                {
                    return true;
                }
                if (b != null && e < b)
                {
                    return true;
                }
            }
            return false;
        }
        private void ResetOutOfAxesRange(ICartesianPointView a)
        {
            a.valueIsOutOfAxesRange = false;
        }
        public ICartesianGroupDataModel _getCartesianGroupDataModel()
        {
            return GroupDataModel;
        }
        public ICartesianPlotView _getCartesianPlotView()
        {
            return (ICartesianPlotView)Owner;
        }
        public int _getCartesianSeriesViewCount()
        {
            return BuildSeriesViews().Count;
        }
        /// <summary>
        /// Walks the series views in creation order with the given visitor and context.
        /// </summary>
        public void _traverseCartesianSeriesView<TContext>(IViewVisitor<ICartesianSeriesView, TContext> a, TContext b) where TContext : IEventState
        {
            ViewArrayTraverser._traverseViewArray<ICartesianSeriesView, TSeries, TContext>(a, BuildSeriesViews(), b);
        }
        public bool _hasSelectedPointView()
        {
            foreach (var a in BuildSeriesViews())
            {
                if (a._hasSelectedPointView())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the series views as a list typed to the interface rather than the generic series
        /// type.
        /// </summary>
        public List<ICartesianSeriesView> _getCartesianSeriesViews()
        {
            return ArrayExtensions.asArray<ICartesianSeriesView>(BuildSeriesViews());
        }
        /// <summary>
        /// Maps data values to a plot position. Both inputs must be non-null and both scale results
        /// must be non-null and not NaN, otherwise null is returned.
        /// </summary>
        public IPoint _getDataPointAxisValue(double? a, double? b)
        {
            if (a == null || b == null)
            {
                return null;
            }
            // The swap comes from the plot configuration's swapAxes option directly rather than
            // from IsSwappedAxes.
            var c = _getCartesianPlotView()._getDefinition()._plotConfigOption.swapAxes;
            double g, h, i;
            var l = _xAxisView();
            var m = _yAxisView();
            var n = l._scaleModel._value(a);
            var o = m._scaleModel._value(b);
            if (n == null)
            {
                return null;
            }
            if (DoubleHelper.isNaN(n))
            {
                return null;
            }
            if (o == null)
            {
                return null;
            }
            if (DoubleHelper.isNaN(o))
            {
                return null;
            }
            g = EnumHelpers._toNonNullNumber(n, 0d);
            h = EnumHelpers._toNonNullNumber(o, 0d);
            if (c)
            {
                double j = g;
                g = h;
                h = j;
            }
            // In polygonal and radial modes the first value is a radius and the second an angle in
            // radians around the plot center. Example: radius 10 at angle 0 gives (CenterX + 10,
            // CenterY).
            if (GetAxisMode() == DCO.AxisMode.Polygonal || GetAxisMode() == DCO.AxisMode.Radial)
            {
                var j = MathHelper.cos(h) * g + CenterX();
                i = MathHelper.sin(h) * g + CenterY();
                return new Point2D(j, i);
            }
            return new Point2D(g, h);
        }
    }
}
