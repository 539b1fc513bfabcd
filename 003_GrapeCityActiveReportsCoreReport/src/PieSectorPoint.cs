/*
 * Lays out one data point on a radial chart, where the x and y axes are radial layouts. Without
 * swapped axes the category's mapped value is a radius and the value's mapped value is an angle;
 * IsSwappedAxes exchanges these roles. ResetLayoutData converts that polar position into a square
 * symbol around the plot center. _backgroundShape builds a cached ring sector for the point's
 * slot. CreateMousePickerShape returns radial segments or arcs for hover tracking, depending on
 * tracker type and axis orientation.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PieSectorPoint : SymbolDataPointView
    {
        #region Constructors
        public PieSectorPoint(ICartesianSeriesView series, ICartesianPointDataModel dataModel, int index, IPointStyleBuilder styleBuilder) : base(series, dataModel, index, styleBuilder)
        {

        }
        #endregion

        #region Members

        /// <summary>
        /// A single overlay attachment agent is used, unlike cartesian points that also carry a
        /// rectangle agent.
        /// </summary>
        public override AttachmentAgentManager _getAttachmentAgentManager()
        {
            AttachmentAgent[] agents =
            {
                new OverlayAttachmentProvider(this)
            };

            return new AttachmentAgentManager(agents);
        }

        /// <summary>
        /// Get base shape for mouse picker.
        /// </summary>
        protected override IHitTracker CreateTracker(ITracker tracker)
        {
            return CreateMousePickerShape(tracker);
        }

        private IHitTracker CreateMousePickerShape(ITracker tracker)
        {
            IPoint start;
            IPoint end;

            ICartesianGroupView groupView = GetCartesianGroupView();
            // Both axes are read through their radial layout so that radius, inner radius, start
            // angle and sweep are available.
            IRadialAxisLayout axis = groupView._xAxisView() as IRadialAxisLayout;
            IRadialAxisLayout valueAxis = groupView._yAxisView() as IRadialAxisLayout;
            double? xScaleValue = groupView._getXScaleValue(this);
            ItemView yScaleValue = groupView._getYScaleValue(this);
            double? cateValue = axis._scaleModel._value(xScaleValue);
            double? valueEnd = valueAxis._scaleModel._value(yScaleValue.upperY);
            // Unmapped category or value positions fall back to 0.
            double catePosition = cateValue == null
                ? 0
                : (double)cateValue;
            double valuePosition = valueEnd == null
                ? 0
                : (double)valueEnd;
            double startAngle = axis._startAngle();
            double sweep = axis._sweep;
            IPoint center = groupView._getCartesianPlotView()._getCenter();
            // For value tracking with swapped axes, the value is a radius, so the tracker is an
            // arc at that radius over the axis's full start angle and sweep. Otherwise the value
            // is an angle, so the tracker is a segment along that angle from the inner radius to
            // the outer radius.
            if (tracker.type == TrackerType.Value)
            {
                if (IsSwappedAxes())
                {
                    return new ArcShape4(tracker, center.X, center.Y, valuePosition, startAngle, sweep, _shape() as RotatedShape);
                }
                // The inner end is _innerRadius scaled by _radius, so a donut hole is skipped.
                start = GetPointOnRadius(axis._innerRadius * axis._radius, center, valuePosition);
                end = GetPointOnRadius(axis._radius, center, valuePosition);
                return new SegmentShape(tracker, start, end, _shape() as RotatedShape);
            }
            // Category tracking mirrors the value case: a radial segment when swapped, an arc
            // otherwise.
            if (tracker.type == TrackerType.Category)
            {
                if (IsSwappedAxes())
                {
                    start = GetPointOnRadius(axis._innerRadius * axis._radius, center, catePosition);
                    end = GetPointOnRadius(axis._radius, center, catePosition);
                    return new SegmentShape(tracker, start, end, _shape() as RotatedShape);
                }
                return new ArcShape4(tracker, center.X, center.Y, catePosition, startAngle, sweep, _shape() as RotatedShape);
            }
            // Tracker types other than value and category get no hit shape here.
            return null;
        }

        /// <summary>
        /// Converts a polar position to plot coordinates. For example, center (100, 100), radius 50
        /// and angle 0 give (150, 100).
        /// </summary>
        private IPoint GetPointOnRadius(double radius, IPoint center, double angle)
        {
            double x = center.X + MathHelper.cos(angle) * radius;
            double y = center.Y + MathHelper.sin(angle) * radius;
            return new Point2D(x, y);
        }

        /// <summary>
        /// Calculate and set coordinates for series' background.
        /// </summary>
        public override IShape _backgroundShape()
        {
            // Computed only while backgroundShapeValue is null; the cached shape is returned on
            // later calls.
            if (backgroundShapeValue == null)
            {
                IAxisView xAxis = GetCartesianGroupView()._xAxisView();
                IAxisView yAxis = GetCartesianGroupView()._yAxisView();
                double? minDistance = GetCartesianPlotView()._minDistanceInDimensionValues();
                // A missing minimum distance gives each category slot a width of one scale unit.
                double minPointMargin = (double)(minDistance == null ? 1 : minDistance);
                double? xScaleValue = GetCartesianGroupView()._getXScaleValue(this);

                // When either axis is not radial nothing is built, so null is returned until a
                // later call succeeds.
                if (xAxis is IRadialAxisLayout && yAxis is IRadialAxisLayout)
                {
                    IRadialAxisLayout radialXAxis = xAxis as IRadialAxisLayout;
                    IRadialAxisLayout radialYAxis = yAxis as IRadialAxisLayout;
                    IPoint center = new Point2D(radialYAxis.CenterX, radialYAxis.CenterY);
                    double category = xScaleValue == null ? 0 : (double)xScaleValue;

                    // With swapped axes the sector spans the whole value range radially, from
                    // minimum to maximum. Angularly it spans half a slot on each side of the
                    // category, clamped to the axis range, and the sweep is the end angle minus
                    // the start angle.
                    if (IsSwappedAxes())
                    {
                        double? outerValue = radialYAxis._scaleModel._value(radialYAxis._scaleModel._maximum);
                        double? innerValue = radialYAxis._scaleModel._value(radialYAxis._scaleModel._minimum);
                        double? angleStartValue = radialXAxis._scaleModel._value(
                            MathHelper.max(new double?[] { category - minPointMargin * 0.5, xAxis._scaleModel._minimum }));
                        double? angleEndValue = radialXAxis._scaleModel._value(
                            MathHelper.min(new double?[] { category + minPointMargin * 0.5, xAxis._scaleModel._maximum }));

                        double outer = outerValue == null ? 0 : (double)outerValue;
                        double inner = innerValue == null ? 0 : (double)innerValue;
                        double angleStart = angleStartValue == null ? 0 : (double)angleStartValue;
                        double angleSweep = (angleEndValue == null ? 0 : (double)angleEndValue) - angleStart;

                        backgroundShapeValue = new SectorShape(center, outer, inner, angleStart, angleSweep);
                    }
                    else
                    {
                        // Without swapping the category is radial. The ring runs half a slot on
                        // each side of the category plus _getRadiusOffset, clamped to the axis,
                        // and covers the value axis's full start angle and sweep. For example,
                        // category 2 with offset 0 and slot 1 spans mapped 1.5 to 2.5.
                        double? outerValue = radialXAxis._scaleModel._value(
                            MathHelper.min(new double?[] { category + radialXAxis._getRadiusOffset() + minPointMargin * 0.5, radialXAxis._scaleModel._maximum }));
                        double? innerValue = radialXAxis._scaleModel._value(
                            MathHelper.max(new double?[] { category + radialXAxis._getRadiusOffset() - minPointMargin * 0.5, radialXAxis._scaleModel._minimum }));

                        double outer = outerValue == null ? 0 : (double)outerValue;
                        double inner = innerValue == null ? 0 : (double)innerValue;

                        backgroundShapeValue = new SectorShape(center, outer, inner, radialYAxis._startAngle(), radialYAxis._sweep);
                    }
                }
            }
            return backgroundShapeValue;
        }

        protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
        {
            // Base layout is reset first, then visibility and the rectangle are recomputed for
            // this point.
            base.ResetLayoutData(surface, state);
            ICartesianGroupView groupView = GetCartesianGroupView();
            IAxisView xAxis = groupView._xAxisView();
            IAxisView yAxis = groupView._yAxisView();
            double? xScaleValue = groupView._getXScaleValue(this);
            ItemView yScaleValue = groupView._getYScaleValue(this);
            double? radius = xAxis._scaleModel._value(xScaleValue);
            double? angle = yAxis._scaleModel._value(yScaleValue.upperY);
            // Both mapped values must exist and not be NaN; otherwise the point is hidden and not
            // registered with the plot.
            if (radius != null && !DoubleHelper.isNaN(radius) &&
                angle != null && !DoubleHelper.isNaN(angle))
            {
                // Swapping exchanges the roles so that the value becomes the radius and the
                // category becomes the angle.
                if (IsSwappedAxes())
                {
                    double? temp = radius;
                    radius = angle;
                    angle = temp;
                }
                double? legendSize = _getLegendSize();
                double symbolSize = _getStyleSymbolSize();
                // The symbol size is multiplied by the legend size when one is set. For example,
                // 10 times 0.5 gives 5.
                double size = legendSize == null ? symbolSize : symbolSize * (double)legendSize;

                // Each successful layout appends this view to the plot's visual views.
                ArrayExtensions.Push<IView>(groupView._getCartesianPlotView()._visualViews, new IView[] { this });
                _visible = true;

                // The polar position is converted around the group's center, and the square symbol
                // is then centered on that point.
                double x = MathHelper.cos(angle) * (double)radius + groupView.CenterX();
                double y = MathHelper.sin(angle) * (double)radius + groupView.CenterY();
                _setRectangle(new Rectangle(x - size / 2, y - size / 2, size, size));
            }
            else
                _visible = false;
        }

        /// <summary>
        /// Create data label view
        /// </summary>
        public override ILabelView _createDataLabelView(DataLabelOptions2 options)
        {
            ITextHolder dataLabel = _dataLabel();
            if (dataLabel != null)
            {
                // Radial points use a radial label layout; without label text null is returned.
                return new RadialLabelLayout(this, dataLabel, options);
            }
            return null;
        }
        #endregion
    }
}
