/*
 * Lays out the trapezoids of a funnel chart on a cartesian plot. FunnelBarPoint draws one
 * trapezoid per data point: its height in value space is the point's Y span, scaled against the
 * widest span in the series. FunnelLinkPoint draws the connector between neighbouring points: its
 * left edge takes the height of the preceding point view and its right edge takes its own. Each
 * ResetLayoutData converts value-space corners to pixels through the axis scale models and offsets
 * them. It hands the resulting shape to _setFunnelPolygon, then registers the view in the plot's
 * _visualViews list, or hides it when the domains are unusable.
 */
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	#region === funnelChartY ===

    /// <summary>
    /// Funnel Chartを描画するポイントオブジェクト。
    /// </summary>
    internal class FunnelBarPoint : FunnelSeriesView, IBarPoint, IFunnelPointView, IBaseLinePointView, IStackPointView, ICartesianPointView, IChartPointView,
        IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
    {
        /// <summary>
        /// Funnel Chartを描画するポイントオブジェクトの新しいインスタンスを初期化します。
        /// </summary>
        public FunnelBarPoint(ICartesianSeriesView seriesView, ICartesianPointDataModel point, int index, IPointStyleBuilder itemInfo) : base(seriesView, point, index, itemInfo)
        {
        }

        /// <summary>
        /// Reads the bar width from the plot view cast to IBarSeriesView, so the plot view must
        /// implement that interface.
        /// </summary>
        protected override double GetBarWidth()
        {
            var plotView = _getPlotView() as IBarSeriesView;

            return plotView._barWidth();
        }

        /// <summary>
        /// Returns this point's Y range from the group view's scale values. For value data points,
        /// a missing or NaN lower bound is raised to the larger of 0 and the Y axis minimum, so the
        /// funnel segment has a defined baseline.
        /// </summary>
        public override IScaleRange _getYDomainValues()
        {
            var point = model;
            var plotView = GetCartesianGroupView();
            var scale = plotView._getYScaleValue(this);
            if (point is IValueDataPointModel)
            {
                // With an axis minimum of -10 the lower bound becomes 0, and with a minimum of 5
                // it becomes 5.
                if (((scale.lowerY == null) || double.IsNaN(scale.lowerY.Value)))
                {
                    var yaxisView = plotView._yAxisView();
                    scale.lowerY = MathHelper.max(new double?[] { 0, yaxisView._scaleModel._minimum });
                }
            }
            // The upper bound is passed through unchanged, even when it is null or NaN;
            // ResetLayoutData checks for that.
            return new AxisMinMax(scale.lowerY, scale.upperY);
        }

        /// <summary>
        /// Builds and registers the trapezoid only when both domains have finite bounds; in any
        /// other case the view ends up hidden.
        /// </summary>
        protected override void ResetLayoutData(IRenderSurface chartModel, IRenderState creator)
        {
            var xDomain = base._getXDomainValues(null);
            var yDomain = _getYDomainValues();
            // NaN and null are both rejected here, so the later _toNonNullNumber defaults of 0 do
            // not take effect for these four values.
            if (xDomain.MinValue != null && xDomain.MaxValue != null
                && yDomain.MinValue != null && yDomain.MaxValue != null
                && !(double.IsNaN(xDomain.MinValue.Value) || double.IsNaN(xDomain.MaxValue.Value)
                || double.IsNaN(yDomain.MinValue.Value) || double.IsNaN(yDomain.MaxValue.Value)))
            {
                var minXValue = EnumHelpers._toNonNullNumber(xDomain.MinValue, 0);
                var maxXValue = EnumHelpers._toNonNullNumber(xDomain.MaxValue, 0);
                var minYValue = EnumHelpers._toNonNullNumber(yDomain.MinValue, 0);
                var maxYValue = EnumHelpers._toNonNullNumber(yDomain.MaxValue, 0);
                var groupView = GetCartesianGroupView();
                var xaxisView = groupView._xAxisView();
                var yaxisView = groupView._yAxisView();
                //左にずらしてFunnelを表現する//Move pyramid to left
                var min = minXValue + (maxXValue - minXValue) * 1 / 8;
                var max = maxXValue;
                // The centre is the midpoint of the shifted range. For minX 0 and maxX 8, min
                // becomes 1 and the X position becomes 4.5.
                _setXPos(min + (max - min) / 2);

                //Find XDelta
                double xDelta = 0;
                //Find diffrence between Max and Min
                var SeriersView = (_getCartesianSeriesView());
                // Finds the largest Y span among the series' stack point views; that span is the
                // reference for the widest segment. Views that are not IStackPointView are
                // skipped.
                foreach (var pView2 in SeriersView._getCartesianPointViews())
                {
                    if (pView2 is IStackPointView)
                    {
                        var yDomain2 = (pView2 as IStackPointView)._getYDomainValues();

                        double maxYValue2 = yDomain2.MaxValue != null ? yDomain2.MaxValue.Value : 0;
                        double minYValue2 = yDomain2.MinValue != null ? yDomain2.MinValue.Value : 0;
                        if ((maxYValue2 - minYValue2) > xDelta)
                            xDelta = maxYValue2 - minYValue2;
                    }
                }

                var valueRange = yaxisView._scaleModel._scale._valueRange();
                double yTopValue = valueRange.MaxValue != null ? valueRange.MaxValue.Value : 0;
                double yBottomValue = valueRange.MinValue != null ? valueRange.MinValue.Value : 0;
                // XRate maps the widest span onto the full axis value range. A zero xDelta falls
                // back to 1 so that nothing is divided by zero.
                double XRate = xDelta != 0 ? (yTopValue - yBottomValue) / xDelta : 1;
                // All segments are centred on the point seven eighths of the way up the axis value
                // range.
                var xRef = (yTopValue - yBottomValue) * 7 / 8 + yBottomValue;
                // For an axis range of 0..100 and a widest span of 50, XRate is 2 and xRef is
                // 87.5. A point spanning 20 then gets a half-height of 20*7/8*2 = 35, giving 122.5
                // and 52.5 as its value-space top and bottom.
                var xDeltaValue = (maxYValue - minYValue) * 7 / 8 * XRate; //Computing delta of width (as Y value)

                // A zero or negative span produces no shape and falls through to hiding the view.
                if (xDeltaValue > 0)
                {
                    var yuntii = (xRef + xDeltaValue);
                    var nextyuntii = (xRef - xDeltaValue);
                    var top = yaxisView._scaleModel._value(yuntii).Value;
                    var bottom = yaxisView._scaleModel._value(nextyuntii).Value;

                    var xmax = xaxisView._scaleModel._value(maxXValue).Value;
                    var xmin = xaxisView._scaleModel._value(minXValue).Value;

                    var xOffset = ScaleXOffset(groupView, xmax - xmin);
                    var yOffset = ScaleYOffset(groupView);
                    // With swapped axes the value-axis pixel becomes the first coordinate and the
                    // category pixel the second; the corners are otherwise identical.
                    var polygon1 = IsSwappedAxes() ? new Point2D(top + yOffset, xmin + xOffset) : new Point2D(xmin + xOffset, top + yOffset);
                    var polygon2 = IsSwappedAxes() ? new Point2D(top + yOffset, xmax + xOffset) : new Point2D(xmax + xOffset, top + yOffset);
                    var polygon3 = IsSwappedAxes() ? new Point2D(bottom + yOffset, xmin + xOffset) : new Point2D(xmin + xOffset, bottom + yOffset);
                    var polygon4 = IsSwappedAxes() ? new Point2D(bottom + yOffset, xmax + xOffset) : new Point2D(xmax + xOffset, bottom + yOffset);
                    // The corners are passed in the order top-left, top-right, top-right,
                    // bottom-right, bottom-left, top-left, in value-space terms.
                    var pointsDictionary = new TrapezoidShape(polygon1, polygon2, polygon2, polygon4, polygon3, polygon1);
                    _setFunnelPolygon(pointsDictionary);
                    _refresh();
                    // Adding the view to the plot's visual views makes it part of what the plot
                    // draws.
                    ArrayExtensions.Push(groupView._getCartesianPlotView()._visualViews, new IView[] { this });
                    _visible = true;
                    return;
                }
            }
            // Reached on invalid domains or a non-positive half-height.
            _visible = false;
        }
    }
		
	#endregion
	
	#region === funnelChartYForBar ===

    /// <summary>
    /// Funnel Chartのバー間の連結部を描画するポイントオブジェクト。
    /// </summary>
    internal class FunnelLinkPoint : FunnelSeriesView
    {
        /// <summary>
        /// Funnel Chartのバー間の連結部を描画するポイントオブジェクトの新しいインスタンスを初期化します。
        /// </summary>
        public FunnelLinkPoint(ICartesianSeriesView seriesView, ICartesianPointDataModel point, int index, IPointStyleBuilder itemInfo) : base(seriesView, point, index, itemInfo)
        {
        }

        /// <summary>
        /// Same bar width lookup as FunnelBarPoint; the plot view must implement IBarSeriesView.
        /// </summary>
        protected override double GetBarWidth()
        {
            var plotView = _getPlotView() as IBarSeriesView;
            return plotView._barWidth();
        }

        /// <summary>
        /// Unlike FunnelBarPoint, the half-height is not scaled by the widest span. The centre line
        /// comes from the axis scale model's _minimum and _maximum, each treated as 0 when null.
        /// </summary>
        protected override void ResetLayoutData(IRenderSurface chartModel, IRenderState creator)
        {
            // Picks the point view that comes just before this one in the plot's list, compared by
            // reference. It is null when this view is first, or when that view is not an
            // IStackPointView.
            var pointView = GetCartesianPlotView()._getCartesianPointViews().TakeWhile(point => point != this).LastOrDefault() as IStackPointView;
            var xDomain = _getXDomainValues(null);
            var yDomain = _getYDomainValues();

            if (xDomain.MinValue != null && xDomain.MaxValue != null
                && yDomain.MinValue != null && yDomain.MaxValue != null && !double.IsNaN(xDomain.MinValue.Value) && !double.IsNaN(xDomain.MaxValue.Value)
                && !double.IsNaN(yDomain.MinValue.Value) && !double.IsNaN(yDomain.MaxValue.Value))
            {
                var minXValue = EnumHelpers._toNonNullNumber(xDomain.MinValue, 0);
                var maxXValue = EnumHelpers._toNonNullNumber(xDomain.MaxValue, 0);
                var plotView = GetCartesianGroupView();
                var xAxis = plotView._xAxisView();
                var yAxis = plotView._yAxisView();
                //左にずらしてFunnelを表現する
                var min = minXValue + (maxXValue - minXValue) / 8;
                var max = maxXValue;
                _setXPos(min + (max - min) / 2);

                //Computing MaxYAxis
                double yAxisMaxValue = yAxis._scaleModel._maximum != null ? yAxis._scaleModel._maximum.Value : 0;
                //Computing MinYAxis
                double yAxisMinValue = yAxis._scaleModel._minimum != null ? yAxis._scaleModel._minimum.Value : 0;

                double maxYValue = yDomain.MaxValue != null ? yDomain.MaxValue.Value : 0;
                double minYValue = yDomain.MinValue != null ? yDomain.MinValue.Value : 0;

                //set XRef based on MAX
                double xRef = (yAxisMaxValue - yAxisMinValue) * 7 / 8 + yAxisMinValue;

                //We consider the width of point as point's Y value
                double yRef = ((maxYValue - minYValue) * 7 / 8);
                // For an axis of 0..100, xRef is 87.5. A point spanning 20 gives a half-height of
                // 17.5, so top and bottom are taken at 105 and 70.
                if (yRef > 0)
                {
                    var top = yAxis._scaleModel._value(xRef + yRef).Value;
                    var bottom = yAxis._scaleModel._value(xRef - yRef).Value;

                    double computedY1 = top;
                    double computedY2 = bottom;
                    // When there is a preceding view, the left edge uses its half-height around
                    // the same centre line, so the connector joins the previous segment's height
                    // to this one's. Without one, the shape stays a rectangle.
                    if (pointView != null)
                    {
                        var yDomain2 = pointView._getYDomainValues();

                        double yMaxValue2 = yDomain2.MaxValue != null ? yDomain2.MaxValue.Value : 0;
                        double yMinValue2 = yDomain2.MinValue != null ? yDomain2.MinValue.Value : 0;

                        var nextYMidTop = xRef + (yMaxValue2 - yMinValue2) * 7 / 8;
                        var nextYMidBottom = xRef - (yMaxValue2 - yMinValue2) * 7 / 8;

                        var value = yAxis._scaleModel._value(nextYMidTop);
                        var value2 = yAxis._scaleModel._value(nextYMidBottom);
                        computedY1 = value != null ? value.Value : 0;
                        computedY2 = value2 != null ? value2.Value : 0;
                    }

                    // The X pixel extent comes straight from the domain bounds; these variables
                    // hold X values despite their names.
                    var xrange = xAxis._scaleModel._value(xDomain.MaxValue);
                    var yrange = xAxis._scaleModel._value(xDomain.MinValue);
                    var xmax = xrange.Value;
                    var xmin = yrange.Value;

                    var xOffset = ScaleXOffset(plotView, xmax - xmin);
                    var yOffset = ScaleYOffset(plotView);

                    // The left corners use the preceding view's heights (computedY1/computedY2)
                    // and the right corners use this view's own top and bottom.
                    var polygon1 = IsSwappedAxes() ? new Point2D(computedY1 + yOffset, xmin + xOffset) : new Point2D(xmin + xOffset, computedY1 + yOffset);
                    var polygon2 = IsSwappedAxes() ? new Point2D(top + yOffset, xmax + xOffset) : new Point2D(xmax + xOffset, top + yOffset);
                    var polygon3 = IsSwappedAxes() ? new Point2D(computedY2 + yOffset, xmin + xOffset) : new Point2D(xmin + xOffset, computedY2 + yOffset);
                    var polygon4 = IsSwappedAxes() ? new Point2D(bottom + yOffset, xmax + xOffset) : new Point2D(xmax + xOffset, bottom + yOffset);
                    var pointsDictionary = new TrapezoidShape(polygon1, polygon2, polygon2, polygon4, polygon3, polygon1);
                    _setFunnelPolygon(pointsDictionary);
                    _refresh();
                    ArrayExtensions.Push(plotView._getCartesianPlotView()._visualViews, new IView[] { this });
                    _visible = true;
                    return;
                }
            }
            _visible = false;
        }

        /// <summary>
        /// Connector points always report that they are not base-line points.
        /// </summary>
        public override bool _isBaseLinePoint()
        {
            return false;
        }
    }

#endregion
}
