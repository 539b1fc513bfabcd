/*
 * Lays out one cartesian data point as a square symbol centered on its category and upper value.
 * It also builds a cached background rectangle covering the point's category slot and value band,
 * and line-shaped hover trackers. ResetLayoutData computes the point's rectangle and visibility,
 * and registers the view with the plot. CreateMousePickerShape and _createDataLabelView then rely
 * on that rectangle. IsSwappedAxes decides throughout whether the category runs horizontally or
 * vertically.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BarSeriesPoint : SymbolDataPointView
    {
        #region Constructs

        public BarSeriesPoint(ICartesianSeriesView series, ICartesianPointDataModel dataModel, int index, IPointStyleBuilder styleBuilder) : base(series, dataModel, index, styleBuilder)
        {
        }
        #endregion

        #region Members

        /// <summary>
        /// The manager is built from two agents, one tied to the chart point and one to its
        /// rectangle.
        /// </summary>
        public override AttachmentAgentManager _getAttachmentAgentManager()
        {
            AttachmentAgent[] agents =
            {
                new ChartPointAgent(this),
                new RectangleAttachmentAgent(this)
            };

            return new AttachmentAgentManager(agents);
        }

        protected override IHitTracker CreateTracker(ITracker tracker)
        {
            return CreateMousePickerShape(tracker);
        }

        private IHitTracker CreateMousePickerShape(ITracker tracker)
        {
            IAxisLabelMeasure xAxis = GetCartesianGroupView()._xAxisView() as IAxisLabelMeasure;
            // Only value trackers get a custom line; other tracker types fall through to the base
            // implementation below.
            if (tracker.type == TrackerType.Value)
            {
                Point2D start;
                Point2D end;
                // With swapped axes the value runs horizontally, so the tracker is a vertical line
                // through the rectangle's horizontal center spanning the plot height. For example,
                // right 18 and width 8 give x = 14. Otherwise it is a horizontal line through the
                // vertical center spanning the plot width.
                if (IsSwappedAxes())
                {
                    double x = _getRectangle().right - _getRectangle().width / 2;
                    start = new Point2D(x, xAxis._plotRect().Top);
                    end = new Point2D(x, xAxis._plotRect().bottom);
                }
                else
                {
                    double y = _getRectangle().Top + _getRectangle().height / 2;
                    start = new Point2D(xAxis._plotRect().Left, y);
                    end = new Point2D(xAxis._plotRect().right, y);
                }
                return new LineShape2(tracker, start, end, _getRectangle());
            }
            return base.CreateTracker(tracker);
        }

        /// <summary>
        /// Calculate and set coordinates for series' background.
        /// </summary>
        public override IShape _backgroundShape()
        {
            // The shape is computed only while backgroundShapeValue is null and reused afterwards.
            if (backgroundShapeValue == null)
            {
                IAxisView xAxis = GetCartesianGroupView()._xAxisView();
                IAxisView yAxis = GetCartesianGroupView()._yAxisView();
                double? minDistance = GetCartesianPlotView()._minDistanceInDimensionValues();
                // When the plot reports no minimum distance, each category slot is taken as one
                // scale unit wide.
                double minPointMargin = (double)(minDistance == null ? 1 : minDistance);

                double? categoryValue = GetCartesianGroupView()._getXScaleValue(this);
                double? valueStart = yAxis._scaleModel._minimum;
                double? valueEnd = yAxis._scaleModel._maximum;

                // On a data tick scale the value band shrinks to one unit centered on the upper
                // value, clamped to the axis range. For example, upper value 3 on an axis from 0
                // to 10 gives 2.5 to 3.5. Otherwise the band is the whole axis range.
                if (yAxis._scaleModel._scale is IDataTickScale)
                {
                    double? upperValue = GetCartesianGroupView()._getYScaleValue(this).upperY;
                    if (upperValue != null && !DoubleHelper.isNaN(upperValue))
                    {
                        valueStart = MathHelper.max(new double?[] { upperValue - 0.5, yAxis._scaleModel._minimum });
                        valueEnd = MathHelper.min(new double?[] { upperValue + 0.5, yAxis._scaleModel._maximum });
                    }
                }

                double category = categoryValue == null ? 0 : (double)categoryValue;
                // The category band extends half the slot width on each side and is clamped to the
                // axis. For example, category 2 with slot 1 gives 1.5 to 2.5, while category 0 on
                // an axis starting at 0 starts at 0.
                double categoryStart = MathHelper.max(new double?[] { category - minPointMargin * 0.5, xAxis._scaleModel._minimum });
                double categoryEnd = MathHelper.min(new double?[] { category + minPointMargin * 0.5, xAxis._scaleModel._maximum });

                double left;
                double right;
                double top;
                double bottom;
                // Swapped axes map the value band to horizontal coordinates and the category band
                // to vertical ones. Any unmapped value becomes 0.
                if (IsSwappedAxes())
                {
                    double? startxValue = yAxis._scaleModel._value(valueStart);
                    double? endxValue = yAxis._scaleModel._value(valueEnd);
                    double? startyValue = xAxis._scaleModel._value(categoryStart);
                    double? endyValue = xAxis._scaleModel._value(categoryEnd);

                    left = startxValue == null ? 0 : (double)startxValue;
                    right = endxValue == null ? 0 : (double)endxValue;
                    top = startyValue == null ? 0 : (double)startyValue;
                    bottom = endyValue == null ? 0 : (double)endyValue;
                }
                else
                {
                    double? startxValue = xAxis._scaleModel._value(categoryStart);
                    double? endxValue = xAxis._scaleModel._value(categoryEnd);
                    double? startyValue = yAxis._scaleModel._value(valueStart);
                    double? endyValue = yAxis._scaleModel._value(valueEnd);

                    left = startxValue == null ? 0 : (double)startxValue;
                    right = endxValue == null ? 0 : (double)endxValue;
                    top = startyValue == null ? 0 : (double)startyValue;
                    bottom = endyValue == null ? 0 : (double)endyValue;
                }

                // Absolute differences keep width and height positive even when an axis maps its
                // start to a larger pixel coordinate than its end.
                this.backgroundShapeValue = new RotatedShape((left + right) / 2, (top + bottom) / 2, MathHelper.abs(right - left), MathHelper.abs(bottom - top), 0);
            }
            return backgroundShapeValue;
        }

        protected override void ResetLayoutData(IRenderSurface surface, IRenderState state)
        {
            // Base layout is reset first, then this point's own rectangle and visibility are
            // recomputed.
            base.ResetLayoutData(surface, state);
            ICartesianGroupView groupView = GetCartesianGroupView();
            IAxisView xAxis = groupView._xAxisView();
            IAxisView yAxis = groupView._yAxisView();
            double? cateValue = groupView._getXScaleValue(this);
            ItemView yValue = groupView._getYScaleValue(this);
            double? xValue = xAxis._scaleModel._value(cateValue);
            double? yUpper = yAxis._scaleModel._value(yValue.upperY);
            // The point is laid out only when both mapped coordinates exist and are not NaN;
            // otherwise it is hidden and not added to the plot's views.
            if (xValue != null && !DoubleHelper.isNaN(xValue) &&
                yUpper != null && !DoubleHelper.isNaN(yUpper))
            {
                if (IsSwappedAxes())
                {
                    double? temp = xValue;
                    xValue = yUpper;
                    yUpper = temp;
                }
                double? legendSize = _getLegendSize();
                double symbolSize = _getStyleSymbolSize();
                // The symbol size is scaled by the legend size when one is set. For example,
                // symbol 10 with legend size 0.5 gives 5.
                double size = legendSize == null ? symbolSize : symbolSize * (double)legendSize;

                // Each successful layout appends this view to the plot's visual view list.
                ArrayExtensions.Push<IView>(groupView._getCartesianPlotView()._visualViews, new IView[] { this });
                _visible = true;

                // The square is centered on the mapped point. For example, point (100, 50) with
                // size 10 gives a rectangle from (95, 45).
                _setRectangle(new Rectangle((double)xValue - size / 2, (double)yUpper - size / 2, size, size));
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
            // Without label text no label view is created and null is returned.
            if (dataLabel != null)
            {
                return new CartesianLabelLayout(this, dataLabel, options);
            }
            return null;
        }

        public override bool _isVisible()
        {
            // A value outside the axes' range hides the point regardless of the base visibility.
            if (valueIsOutOfAxesRange)
            {
                return false;
            }
            return base._isVisible();
        }
        #endregion
    }
}
