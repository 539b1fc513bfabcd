/*
 * Lays out an axis that sits beside the plot and is indexed among the owner's vertical axis views,
 * taking horizontal space from one shared bounds rectangle in stages. Each layout override lets
 * the base class place its part first, then shrinks bounds.width by the space used and, depending
 * on the axis position or label placement, advances bounds.Left, so the same mutated rectangle
 * carries into the next stage. Category ticks become bands spanning the plot width, each holding
 * the chart points whose x-scale value equals the tick, and they are re-laid out once layout
 * completes. Overflow margins recorded while computing label bounds later stretch the clip
 * rectangle vertically.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class AxisLabelLayout2<TOwner> : AxisBase<TOwner> where TOwner : ICoordinateSystemView
    {
        public AxisLabelLayout2(TOwner owner, IAxisDefinition definition) : base(owner, definition)
        {
        }

        /// <inheritdoc/>
        protected override string GetIdSuffix()
        {
            // In a cartesian owner the id comes from this axis's index among the owner's vertical
            // axis views, so two vertical axes get different suffixes; other owners use the base
            // suffix.
            if (Owner is ICartesianCoordinateSystem)
            {
                string index = ObjectExtensions.toString(ArrayExtensions.indexOf<IAxisView>((Owner as ICartesianCoordinateSystem)._getVerticalAxisViews(), (IAxisView)this));
                return PolygonHelper.SerializeValue("AxisId_ment" + index);
            }
            return base.GetIdSuffix();
        }

        /// <inheritdoc/>
        protected override IGridLineView CreateGridLine(double tickValue, bool isMajor, IPoint start, IPoint end)
        {
            // Each grid line is a GridlineSegmentX that carries its tick value, major flag and end
            // points.
            return new GridlineSegmentX(this, tickValue, isMajor, start, end);
        }

        /// <inheritdoc/>
        public override IShape _shape()
        {
            IRectangle rect = _rectangle();
            // The hit shape is the axis rectangle itself, unrotated (angle 0), centred on the
            // rectangle's centre.
            return new RotatedShape(rect.center.X, rect.center.Y, rect.width, rect.height, 0);
        }

        /// <inheritdoc/>
        protected override void ReserveLabelWidth(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            base.ReserveLabelWidth(surface, bounds, state);
            // The axis line's width is deducted after the base reservation. Left moves past the
            // line only when the position value is 2; otherwise only the width shrinks, so the
            // line's space is taken from the right-hand side.
            if (axisLine != null)
            {
                double lineWidth = axisLine._getWidth();
                bounds.width -= lineWidth;
                if ((int)_position() == 2)
                {
                    bounds.Left += lineWidth;
                }
            }
        }

        /// <inheritdoc/>
        protected override void LayoutTicks(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            base.LayoutTicks(surface, bounds, state);
            // The tick span is measured against the current bounds size and removed in the same
            // way as the axis line.
            double span = GetLabelSpan(surface, bounds.Size);
            bounds.width -= span;
            if ((int)_position() == 2)
            {
                bounds.Left += span;
            }
        }

        /// <inheritdoc/>
        protected override void LayoutLabels(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            base.LayoutLabels(surface, bounds, state);
            // Labels align right only for position value 1, and label placement value 2 overrides
            // that; an unset placement falls back to the enum default. For example, position 1
            // with placement 2 gives alignRight false, so Left advances by the label width.
            bool alignRight = (int)_position() == 1;
            System.Nullable<GrapeCity.DataVisualization.Options.AxisPosition> labels = _labels();
            if ((int)labels.GetValueOrDefault() == 2)
            {
                alignRight = false;
            }
            // The last entry of labelSizes is taken as the tick-label width, while the entries
            // before it are summed as group widths in LayoutLabelGroups. For sizes [30, 20, 40],
            // labels take 40 and groups take 50.
            double labelWidth = ArrayExtensions.Get(labelSizes, labelSizes.Count - 1);
            bounds.width -= labelWidth;
            if (!alignRight)
            {
                bounds.Left += labelWidth;
            }
        }

        /// <inheritdoc/>
        protected override void LayoutLabelGroups(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            base.LayoutLabelGroups(surface, bounds, state);
            bool alignRight = (int)_position() == 1;
            System.Nullable<GrapeCity.DataVisualization.Options.AxisPosition> labels = _labels();
            if ((int)labels.GetValueOrDefault() == 2)
            {
                alignRight = false;
            }
            double groupWidth = 0;
            // The loop stops before the last entry so the label width counted in LayoutLabels is
            // not counted again.
            for (int index = 0; index < labelSizes.Count - 1; index++)
            {
                groupWidth += ArrayExtensions.Get(labelSizes, index);
            }
            bounds.width -= groupWidth;
            if (!alignRight)
            {
                bounds.Left += groupWidth;
            }
        }

        /// <inheritdoc/>
        protected override void LayoutExtras(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            IAxisOptionView unitLabel = GetUnitLabelView();
            // Without a unit label the bounds are left unchanged.
            if (unitLabel == null)
            {
                return;
            }
            bool alignRight = (int)_position() == 1;
            System.Nullable<GrapeCity.DataVisualization.Options.AxisPosition> labels = _labels();
            if ((int)labels.GetValueOrDefault() == 2)
            {
                alignRight = false;
            }
            // Working on a clone keeps the title placement from moving bounds; bounds is reduced
            // explicitly below.
            IRectangle titleRect = bounds.clone();
            ISize titleSize = unitLabel._measure(surface, titleRect.Size).Size;
            if (alignRight)
            {
                // A right-aligned title is placed flush with the right edge: bounds from 0 with
                // width 100 and a title 20 wide gives Left 80.
                titleRect.Left = titleRect.right - titleSize.width;
            }
            titleRect.width = titleSize.width;
            unitLabel._layout(surface, titleRect, state);
            bounds.width -= titleSize.width;
            if (!alignRight)
            {
                bounds.Left += titleSize.width;
            }
        }

        /// <inheritdoc/>
        protected override IRectangle ComputeLabelBounds()
        {
            IRectangle labelBounds = base.ComputeLabelBounds();
            // Labels that reach above or below the axis rectangle have the overflow stored as a
            // margin. A rectangle top of 50 and a label top of 42 give a top margin of 8, which
            // CreateClipRect adds back later.
            if (labelBounds.Top < _rectangle().Top)
            {
                _setTopMargin(new System.Nullable<double>(_rectangle().Top - labelBounds.Top));
            }
            if (labelBounds.bottom > _rectangle().bottom)
            {
                _setBottomMargin(new System.Nullable<double>(labelBounds.bottom - _rectangle().bottom));
            }
            return labelBounds;
        }

        /// <inheritdoc/>
        protected override List<IAxisTick> CreateCategoryValueViews(IDataTickScale scale)
        {
            List<IAxisTick> views = new List<IAxisTick>();
            IRectangle plotRect = _plotRect();
            // With no plot rectangle there is nothing to size bands against, so no category views
            // are made.
            if (plotRect == null)
            {
                return views;
            }
            // The scale range divides the plot height into band heights. A zero or negative range
            // falls back to the number of data ticks, and with no ticks the result is empty.
            double range = scale.niceMax() - scale.niceMin();
            if (range <= 0)
            {
                if (scale._dataTicks().Count > 0)
                {
                    range = scale._dataTicks().Count;
                }
                else
                {
                    return views;
                }
            }
            double left = plotRect.Left;
            double width = plotRect.width;
            foreach (double tick in scale._dataTicks())
            {
                TickContext context = new TickContext();
                context.Tick = tick;
                System.Nullable<double> value = scale.value(new System.Nullable<double>(context.Tick));
                // Ticks the scale cannot map, to null or NaN, get no view.
                if (!value.HasValue || DoubleHelper.isNaN(value))
                {
                    continue;
                }
                // Plot height 300 with range 10 gives bands 30 high, each centred on the tick's
                // mapped value.
                double height = plotRect.height / range;
                double top = value.Value - height / 2;
                AggregateValue itemValue = _itemValue(context.Tick);
                context.Points = new List<IChartPointView>();
                IPlotViewBase[] plotViews = _getCoordinateSystemView()._getPlotViews();
                // The point visitor is created once per tick context and reused for every plot
                // view, so Points gathers matches from all of them.
                if (plotViews != null && plotViews.Length != 0)
                {
                    foreach (IPlotViewBase plotView in plotViews)
                    {
                        if (context.Collector == null)
                        {
                            context.Collector = new IViewVisitor<IChartPointView, IEventState>(context.CollectPoints);
                        }
                        plotView._traversePointView<IEventState>(context.Collector, null);
                    }
                }
                // The band is clipped to the axis rectangle: a top of 40 against a rectangle top
                // of 50 with height 30 becomes top 50 and height 20. The bottom is then capped the
                // same way.
                if (top < _rectangle().Top)
                {
                    height -= _rectangle().Top - top;
                    top = _rectangle().Top;
                }
                double bottom = _rectangle().Top + _rectangle().height;
                if (top + height > bottom)
                {
                    height = bottom - top;
                }
                RotatedShape shape = new RotatedShape(left + width / 2, top + height / 2, width, height, 0);
                VerticalRectangleElement element = new VerticalRectangleElement(itemValue, this, context.Points, shape, scale.value(new System.Nullable<double>(context.Tick)).Value);
                element._setTick(context.Tick);
                ArrayExtensions.Push(views, new IAxisTick[] { element });
            }
            return views;
        }

        /// <inheritdoc/>
        protected override void OnLayoutCompleted()
        {
            // Cached category ticks are re-shaped from the scale model after layout. Here the band
            // height is the plot height divided by the cached tick count, not by the scale range,
            // and no clamping is applied.
            if (categoryValueCache == null || categoryValueCache.Count <= 0)
            {
                return;
            }
            IAxisScaleModel scaleModel = _scaleModel;
            double left = _plotRect().Left;
            double width = _plotRect().width;
            double height = _plotRect().height / categoryValueCache.Count;
            foreach (IAxisTick tick in categoryValueCache)
            {
                System.Nullable<double> value = scaleModel._value(new System.Nullable<double>(tick._getTick()));
                // A tick that maps to null or NaN keeps the shape it already had.
                if (value.HasValue && !DoubleHelper.isNaN(value))
                {
                    double top = value.Value - height / 2;
                    RotatedShape shape = new RotatedShape(left + width / 2, top + height / 2, width, height, 0);
                    tick._layout(shape);
                }
            }
        }

        /// <inheritdoc/>
        protected override IRectangle CreateClipRect()
        {
            IRectangle clipRect = base.CreateClipRect();
            System.Nullable<double> origin = _getAcutalOrigin();
            GrapeCity.DataVisualization.Options.Position viewPosition = getViewPosition();
            GrapeCity.DataVisualization.Options.Position labelPosition = getLabelPosition();
            // The clip grows to cover the labels when an origin is set and a label placement is
            // given, or when the view and label positions differ; otherwise only the margins below
            // apply.
            if ((origin.HasValue && _labels() != default(GrapeCity.DataVisualization.Options.AxisPosition)) || viewPosition != labelPosition)
            {
                foreach (IAxisLabelView label in _labelViews())
                {
                    if (label._isVisible() && _labels() != default(GrapeCity.DataVisualization.Options.AxisPosition))
                    {
                        RotatedShape labelShape = label._getRotatedRectangle();
                        // Labels may be rotated, so their axis-aligned box is taken from the
                        // extremes of the four corners.
                        double labelLeft = MathHelper.min(labelShape.leftTop.X, labelShape.rightTop.X, labelShape.rightBottom.X, labelShape.leftBottom.X);
                        double labelRight = MathHelper.max(labelShape.leftTop.X, labelShape.rightTop.X, labelShape.rightBottom.X, labelShape.leftBottom.X);
                        double labelTop = MathHelper.min(labelShape.leftTop.Y, labelShape.rightTop.Y, labelShape.rightBottom.Y, labelShape.leftBottom.Y);
                        double labelBottom = MathHelper.max(labelShape.leftTop.Y, labelShape.rightTop.Y, labelShape.rightBottom.Y, labelShape.leftBottom.Y);
                        clipRect = RectangleUtil._unionOfRectangles(new IRectangle[] { clipRect, new Rectangle(labelLeft, labelTop, labelRight - labelLeft, labelBottom - labelTop) });
                    }
                }
                IAxisOptionView unitLabel = GetUnitLabelView();
                if (unitLabel != null && unitLabel._isVisible())
                {
                    // Title padding widens the title box along one direction only: left and right
                    // padding for orientation value 1, top and bottom padding for value 0. A null
                    // padding adds nothing.
                    PaddingOption3 padding = unitLabel._getOption().textStyle.padding;
                    RotatedShape titleShape = unitLabel._getRotatedRectangle();
                    double titleLeft = MathHelper.min(titleShape.leftTop.X, titleShape.rightTop.X, titleShape.rightBottom.X, titleShape.leftBottom.X);
                    double titleRight = MathHelper.max(titleShape.leftTop.X, titleShape.rightTop.X, titleShape.rightBottom.X, titleShape.leftBottom.X);
                    double titleTop = MathHelper.min(titleShape.leftTop.Y, titleShape.rightTop.Y, titleShape.rightBottom.Y, titleShape.leftBottom.Y);
                    double titleBottom = MathHelper.max(titleShape.leftTop.Y, titleShape.rightTop.Y, titleShape.rightBottom.Y, titleShape.leftBottom.Y);
                    Rectangle titleBounds = new Rectangle(titleLeft, titleTop, titleRight - titleLeft, titleBottom - titleTop);
                    if ((int)GetOrientation() == 1)
                    {
                        titleBounds.Left = titleBounds.Left - (padding == null ? 0 : (double)padding.left.value);
                        titleBounds.width = titleBounds.width + (padding == null ? 0 : (double)padding.left.value + padding.right.value);
                    }
                    else if ((int)GetOrientation() == 0)
                    {
                        titleBounds.Top = titleBounds.Top - (padding == null ? 0 : (double)padding.top.value);
                        titleBounds.height = titleBounds.height + (padding == null ? 0 : (double)padding.top.value + padding.bottom.value);
                    }
                    clipRect = RectangleUtil._unionOfRectangles(new IRectangle[] { clipRect, titleBounds });
                }
            }
            // The top and bottom margins set in ComputeLabelBounds extend the clip so overflowing
            // labels are not cut off.
            clipRect.Top -= _getTopMargin();
            clipRect.height += _getTopMargin() + _getBottomMargin();
            return clipRect;
        }

        /// <summary>
        /// Holds one tick's value and the points gathered for it while the plot views are
        /// traversed.
        /// </summary>
        private sealed class TickContext
        {
            public double Tick;

            public List<IChartPointView> Points;

            public IViewVisitor<IChartPointView, IEventState> Collector;

            public TickContext()
            {
            }

            /// <summary>
            /// Only cartesian points whose x-scale value equals the tick exactly are kept. A null
            /// scale value never matches, and other point types are ignored.
            /// </summary>
            internal void CollectPoints(IChartPointView view, IEventState eventState)
            {
                if (view is ICartesianPointView)
                {
                    ICartesianPointView pointView = view as ICartesianPointView;
                    System.Nullable<double> scaleValue = pointView._getCartesianSeriesView()._getCartesianGroupView()._getXScaleValue(pointView);
                    double tick = Tick;
                    if (scaleValue == tick)
                    {
                        ArrayExtensions.Push(Points, new IChartPointView[] { view });
                    }
                }
            }
        }
    }
}
