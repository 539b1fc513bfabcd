/*
 * Draws connector lines between neighbouring points of each cartesian series in a group, inside
 * the plot's clipping region. RenderContent walks the series, pairs each viewport point with the
 * next one the series reports as connected, and passes each pair to DrawConnector. DrawConnector
 * picks an edge point on each shape from the shape kind, the axis orientation, the axis reversal
 * flags and whether the point decreases, then draws one line. Funnel pairs go through
 * DrawFunnelConnector instead.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ConnectorItemView : OverlayElementBase<IBarLineStyleOverlay>
    {
        public ConnectorItemView(IBarLineStyleOverlay seriesView, GroupView groupView) : base(seriesView, groupView) { }
        /// <summary>
        /// There is no layout work here; every coordinate is read from the point views when
        /// RenderContent runs.
        /// </summary>
        protected override void LayoutContent(IRenderSurface graphicsDC, IRenderState renderState)
        {
        }
        /// <summary>
        /// For a range point with a display value, this compares value with previous, taking a
        /// missing value as 0, so value 3 against previous 5 counts as decreasing. Any other point,
        /// including a range point without a display value, counts as decreasing when it is not
        /// positive.
        /// </summary>
        private bool IsDecreasing(ICartesianPointView pointView)
        {
            if (pointView._isRangePointView())
            {
                var displayValue = pointView._getDisplayValue();
                if ((displayValue != null))
                {
                    var value = (!displayValue.value.HasValue) ? 0d : displayValue.value.Value;
                    var previous = (!displayValue.previous.HasValue) ? 0d : displayValue.previous.Value;
                    return (value < previous);
                }
            }
            return (pointView._isPositive() == false);
        }
        /// <summary>
        /// Acts as an exclusive or: it is true only when exactly one flag is true, so (true, false)
        /// gives true while (true, true) and (false, false) give false. This lets a reversed axis
        /// flip the edge that a decreasing point would otherwise use.
        /// </summary>
        private bool IsExclusive(bool flag1, bool flag2)
        {
            if ((flag1 == flag2))
            {
                return false;
            }
            return (flag1 || flag2);
        }
        /// <summary>
        /// A branch matches only when both points are the same kind; any other pairing leaves both
        /// ends null and nothing is drawn. The funnel branch also leaves them null, because
        /// DrawFunnelConnector draws its own line.
        /// </summary>
        private void DrawConnector(IRenderSurface graphicsDC, IChartPointView point0, IChartPointView point1)
        {
            IDonutBarPointView startPie, endPie;
            IPoint startPoint = null, endPoint = null;
            if (point0 is FunnelSeriesView && point1 is FunnelSeriesView)
            {
                DrawFunnelConnector(graphicsDC, (FunnelSeriesView)point0, (FunnelSeriesView)point1);
            }
            else if (point0 is RotatedLayoutContext && point1 is RotatedLayoutContext && _isSwapedAxes())
            {
                // With swapped axes, x is the Left edge when horizontal reversal and decreasing
                // differ, and the right edge otherwise. y is Top for the start point and bottom
                // for the end point, and the two are swapped when the vertical axis is reversed.
                startPoint = new Point2D((IsExclusive(ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed(), IsDecreasing((RotatedLayoutContext)point0)) ? ((RotatedLayoutContext)point0)._getRectangle().Left : ((RotatedLayoutContext)point0)._getRectangle().right), (ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed() ? ((RotatedLayoutContext)point0)._getRectangle().bottom : ((RotatedLayoutContext)point0)._getRectangle().Top));
                endPoint = new Point2D((IsExclusive(ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed(), IsDecreasing((RotatedLayoutContext)point1)) ? ((RotatedLayoutContext)point1)._getRectangle().Left : ((RotatedLayoutContext)point1)._getRectangle().right), (ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed() ? ((RotatedLayoutContext)point1)._getRectangle().Top : ((RotatedLayoutContext)point1)._getRectangle().bottom));
            }
            else if (point0 is RotatedLayoutContext && point1 is RotatedLayoutContext && !_isSwapedAxes())
            {
                // Without swapped axes, y is bottom when vertical reversal and decreasing differ,
                // and Top otherwise. With no reversal and a rising bar, the line joins the start
                // bar's top-right corner to the next bar's top-left corner; a reversed horizontal
                // axis mirrors this to Left and right.
                var y1 = (((IsExclusive(ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed(), IsDecreasing((RotatedLayoutContext)point0)))) ? ((RotatedLayoutContext)point0)._getRectangle().bottom : ((RotatedLayoutContext)point0)._getRectangle().Top);
                startPoint = new Point2D((ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed() ? ((RotatedLayoutContext)point0)._getRectangle().Left : ((RotatedLayoutContext)point0)._getRectangle().right), y1);
                y1 = (((IsExclusive(ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed(), IsDecreasing((RotatedLayoutContext)point1)))) ? ((RotatedLayoutContext)point1)._getRectangle().bottom : ((RotatedLayoutContext)point1)._getRectangle().Top);
                endPoint = new Point2D((ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed() ? ((RotatedLayoutContext)point1)._getRectangle().right : ((RotatedLayoutContext)point1)._getRectangle().Left), y1);
            }
            else if (point0 is IDonutBarPointView && point1 is IDonutBarPointView)
            {
                startPie = point0 as IDonutBarPointView;
                endPie = point1 as IDonutBarPointView;
                if (_isSwapedAxes())
                {
                    // For donut shapes, the angle is the segment's end (start plus sweep) unless
                    // the reversal and decreasing flags differ, in which case it is the segment's
                    // start. The start point sits on the outer radius and the end point on the
                    // inner one; these swap when the other axis is reversed.
                    var angle = ((IsExclusive(ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed(), IsDecreasing(startPie))) ? startPie._getStartAngle() : startPie._getStartAngle() + startPie._getSweep());
                    var radius = (ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed() ? startPie._getInnerRadius() : startPie._getRadius());
                    startPoint = startPie._getPointCoordOnDonutShape(angle, radius);
                    angle = ((IsExclusive(ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed(), IsDecreasing(endPie))) ? endPie._getStartAngle() : endPie._getStartAngle() + endPie._getSweep());
                    radius = (ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed() ? endPie._getRadius() : endPie._getInnerRadius());
                    endPoint = endPie._getPointCoordOnDonutShape(angle, radius);
                }
                else
                {
                    var angle = ((IsExclusive(ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed(), IsDecreasing(startPie))) ? startPie._getStartAngle() : startPie._getStartAngle() + startPie._getSweep());
                    var radius = (ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed() ? startPie._getInnerRadius() : startPie._getRadius());
                    startPoint = startPie._getPointCoordOnDonutShape(angle, radius);
                    angle = ((IsExclusive(ChartHost._getCartesianGroupView()._verticalAxisView()._scaleModel._getReversed(), IsDecreasing(endPie))) ? endPie._getStartAngle() : endPie._getStartAngle() + endPie._getSweep());
                    radius = (ChartHost._getCartesianGroupView()._horizontalAxisView()._scaleModel._getReversed() ? endPie._getRadius() : endPie._getInnerRadius());
                    endPoint = endPie._getPointCoordOnDonutShape(angle, radius);
                }
            }
            if (!(startPoint == null) && !(endPoint == null))
            {
                graphicsDC.drawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, null, null);
            }
        }
        /// <summary>
        /// Joins the first funnel's right-top polygon corner to the second funnel's left-top
        /// corner; if either polygon is missing, no line is drawn.
        /// </summary>
        private void DrawFunnelConnector(IRenderSurface graphicsDC, FunnelSeriesView point0, FunnelSeriesView point1)
        {
            IPoint startPoint = null, endPoint = null;
            if ((point0._getFunnelPolygon() != null))
            {
                startPoint = point0._getFunnelPolygon().rightTop;
            }
            if ((point1._getFunnelPolygon() != null))
            {
                endPoint = point1._getFunnelPolygon().leftTop;
            }
            if (!(startPoint == null) && !(endPoint == null))
            {
                graphicsDC.drawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, null, null);
            }
        }
        protected override void RenderContent(IRenderSurface graphicsDC, IRenderState clipRectViewList)
        {
            var groupView = ChartHost._getCartesianGroupView();
            // Connectors are drawn only in the pass whose render state has _renderLabel set, and
            // only between beginTransform and restoreTransform.
            if (clipRectViewList._renderLabel)
            {
                graphicsDC.beginTransform();
                var clippingRegion = groupView._getCartesianPlotView()._getClippingRegion();
                graphicsDC.drawGroup(null, clippingRegion, null, (creatingGraphicsDC) =>
                {
                    groupView._traverseCartesianSeriesView<IEventState>(new IViewVisitor<ICartesianSeriesView, IEventState>((seriesObject, state) =>
                    {
                        var pointViews = seriesObject._viewportPointViews();
                        // The loop stops one short of the end so that each index has a successor:
                        // n points give n - 1 pairs, and an empty or single-point list gives none.
                        for (var pointViewIndex = 0; pointViewIndex < pointViews.Count - 1; pointViewIndex++)
                        {
                            var startPoint = pointViews[pointViewIndex];
                            var endPoint = pointViews[pointViewIndex + 1];
                            if (seriesObject._getConnectedStatus(startPoint, endPoint))
                            {
                                DrawConnector(creatingGraphicsDC, startPoint, endPoint);
                            }
                        }
                    }), null);
                    // After the traversal, the owner's cached bar-line style is passed through
                    // _cloneOf, and the result is applied to the group surface instead of the
                    // cached object.
                    var mainBarLineViews = Owner._getBarLineStyle();
                    var dupBarLineViews = ShapeStyleCloner._styleCloneMaker._cloneOf(mainBarLineViews);
                    StyleBuilder._applyStyle(creatingGraphicsDC, dupBarLineViews);
                });
                graphicsDC.restoreTransform();
            }
        }
    }
}
