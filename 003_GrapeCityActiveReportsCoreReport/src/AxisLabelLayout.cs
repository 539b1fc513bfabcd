/*
 * Lays out a chart axis whose labels are stacked vertically in the plot area. Each layout override
 * calls the base step, then takes the space it used from the height of the shared remaining
 * rectangle. When the axis position is Less, the rectangle's top also moves down, so the space
 * comes off the top edge; otherwise it comes off the bottom. The class also builds one hit region
 * per category tick spanning the plot height, and re-places those regions once layout completes.
 * ComputeLabelBounds records how far labels overflow the axis rectangle as left and right margins,
 * and CreateClipRect later reads those margins to widen the clip area.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisLabelLayout<T> : AxisBase<T>
        where T : ICoordinateSystemView
    {
        // Methods

        public AxisLabelLayout(T element, IAxisDefinition viewPath) : base(element, viewPath)
        {
        }

        /// <summary>
        /// Inside a Cartesian owner, the suffix is "1/" followed by this axis's index among the
        /// owner's horizontal axis views, serialized through PolygonHelper; any other owner uses
        /// the base suffix.
        /// </summary>
        protected override string GetIdSuffix()
        {
            if (Owner is ICartesianCoordinateSystem)
            {
                string index = ObjectExtensions.toString(
                    ArrayExtensions.indexOf<IAxisView>(
                        (Owner as ICartesianCoordinateSystem)._getHorizontalAxisViews(), this)
                );
                return PolygonHelper.SerializeValue("1/" + index);
            }

            return base.GetIdSuffix();
        }

        /// <summary>
        /// Every gridline of this axis is a GridlineSegmentY carrying the tick position, the
        /// label-outside flag and both endpoints.
        /// </summary>
        protected override IGridLineView CreateGridLine(double position, bool labelOutside, IPoint start,
            IPoint end)
        {
            return new GridlineSegmentY(
                this,
                position,
                labelOutside,
                start,
                end
            );
        }

        /// <summary>
        /// The shape is the axis rectangle itself, centered on its own center with a rotation of 0.
        /// </summary>
        public override IShape _shape()
        {
            IRectangle rect = _rectangle();
            return new RotatedShape(
                rect.center.X,
                rect.center.Y,
                rect.width,
                rect.height,
                0
            );
        }

        /// <summary>
        /// After the base reservation, the axis line's width is also removed from the height. For
        /// example, with Top 0, height 100, a line width of 2 and position Less, the result is Top
        /// 2 and height 98; any other position leaves Top 0 and height 98.
        /// </summary>
        protected override void ReserveLabelWidth(IRenderSurface levelContext, IRectangle remainingRect,
            IRenderState args)
        {
            base.ReserveLabelWidth(levelContext, remainingRect, args);

            if (axisLine != null)
            {
                double size = axisLine._getWidth();
                remainingRect.height -= size;
                if (_position() == AxisPosition.Less)
                {
                    remainingRect.Top += size;
                }
            }
        }

        protected override void LayoutTicks(IRenderSurface levelContext, IRectangle remainingRect,
            IRenderState args)
        {
            base.LayoutTicks(levelContext, remainingRect, args);

            // The tick span is measured against the current remaining size, before this method
            // shrinks it.
            double width = GetLabelSpan(levelContext, remainingRect.Size);
            remainingRect.height -= width;
            if (_position() == AxisPosition.Less)
            {
                remainingRect.Top += width;
            }
        }

        protected override void LayoutLabels(IRenderSurface levelContext, IRectangle remainingRect,
            IRenderState args)
        {
            base.LayoutLabels(levelContext, remainingRect, args);

            // Labels count as outside only when the axis position is Less and the labels are not
            // placed Greater; this flag decides whether the top edge moves.
            bool labelOutside = _position() == AxisPosition.Less;
            if (_labels() == AxisPosition.Greater)
            {
                labelOutside = false;
            }

            // Only the last entry of labelSizes is consumed here; LayoutLabelGroups consumes the
            // entries before it.
            double originPos = ArrayExtensions.Get(
                labelSizes, labelSizes.Count - 1
            );
            remainingRect.height -= originPos;
            if (labelOutside)
            {
                remainingRect.Top += originPos;
            }
        }

        protected override void LayoutLabelGroups(IRenderSurface levelContext, IRectangle remainingRect,
            IRenderState args)
        {
            base.LayoutLabelGroups(levelContext, remainingRect, args);

            bool labelOutside = _position() == AxisPosition.Less;
            if (_labels() == AxisPosition.Greater)
            {
                labelOutside = false;
            }

            // Sums every labelSizes entry except the last. For example, sizes [10, 12, 8] remove
            // 22 here, while LayoutLabels removes the final 8.
            double originWidth = 0.0;
            for (int i = 0; i < labelSizes.Count - 1; ++i)
            {
                originWidth += ArrayExtensions.Get(labelSizes, i);
            }

            remainingRect.height -= originWidth;
            if (labelOutside)
            {
                remainingRect.Top += originWidth;
            }
        }

        protected override void LayoutExtras(IRenderSurface levelContext, IRectangle remainingRect,
            IRenderState args)
        {
            // Without a unit label view, nothing is measured and the remaining rectangle is left
            // untouched.
            IAxisOptionView @group = GetUnitLabelView();
            if (@group == null)
            {
                return;
            }

            bool labelOutside = _position() == AxisPosition.Less;
            if (_labels() == AxisPosition.Greater)
            {
                labelOutside = false;
            }

            // The unit label is measured against a clone, so remainingRect changes only through
            // the explicit adjustments below.
            IRectangle rect = remainingRect.clone();
            ISize size = @group._measure(levelContext, rect.Size).Size;
            // When the label is not outside, it is pinned to the bottom edge. For example, with
            // remaining Top 0, height 100 and a label height of 14, the label rect starts at 86,
            // and the remaining height becomes 86 with Top unchanged.
            if (!labelOutside)
            {
                rect.Top = remainingRect.bottom - size.height;
            }

            rect.height = size.height;
            @group._layout(levelContext, rect, args);
            remainingRect.height -= size.height;
            if (labelOutside)
            {
                remainingRect.Top += size.height;
            }
        }

        /// <summary>
        /// Builds one region per data tick. It returns an empty list when there is no plot rect, or
        /// when the nice range is not positive and there are no data ticks.
        /// </summary>
        protected override List<IAxisTick> CreateCategoryValueViews(IDataTickScale axisModel)
        {
            List<IAxisTick> map = new List<IAxisTick>();

            IRectangle rect = _plotRect();
            if (rect == null)
            {
                return map;
            }

            double range = axisModel.niceMax() - axisModel.niceMin();
            if (range <= 0.0)
            {
                // With a collapsed nice range, the tick count stands in as the range, so each pane
                // gets an equal share of the plot width.
                if (axisModel._dataTicks().Count > 0)
                {
                    range = axisModel._dataTicks().Count;
                }
                else
                {
                    return map;
                }
            }

            double top = rect.Top;
            double height = rect.height;
            foreach (double tick in axisModel._dataTicks())
            {
                double? pos = axisModel.value(tick);
                // Ticks whose scaled position is missing or NaN produce no region.
                if (pos.HasValue && !DoubleHelper.isNaN(pos))
                {
                    // The pane width is the plot width divided by the range. For example, a width
                    // of 400 and a range of 4 give 100 per pane, centered on the tick's scaled
                    // position.
                    double paneWidth = rect.width / range;
                    AggregateValue item = _itemValue(tick);
                    double left = pos.Value - paneWidth / 2;
                    List<IChartPointView> points = new List<IChartPointView>();
                    IPlotViewBase[] charts =
                        _getCoordinateSystemView()._getPlotViews();
                    if (charts != null && charts.Length != 0)
                    {
                        foreach (IPlotViewBase chart in charts)
                        {
                            // Collects the point views from every plot view whose X scale value
                            // exactly equals this tick, so the region can refer to the points
                            // drawn in that category.
                            chart._traversePointView<IEventState>((pointView, state) =>
                            {
                                if (pointView is ICartesianPointView data)
                                {
                                    if (data._getCartesianSeriesView()
                                            ._getCartesianGroupView()
                                            ._getXScaleValue(data) == tick)
                                    {
                                        ArrayExtensions.Push(points, new IChartPointView[] { pointView });
                                    }
                                }
                            }, null);
                        }
                    }

                    // The pane is clipped to the axis rectangle. For example, a position of 30
                    // with pane width 100 gives left -20; with the axis left at 0, the pane
                    // becomes left 0 and width 80.
                    if (left < _rectangle().Left)
                    {
                        paneWidth -= _rectangle().Left - left;
                        left = _rectangle().Left;
                    }

                    double right = _rectangle().Left + _rectangle().width;
                    if (left + paneWidth > right)
                    {
                        paneWidth = right - left;
                    }

                    // The region spans the full plot height, and its center is recomputed from the
                    // clipped left and width.
                    RotatedShape tickRect =
                        new RotatedShape(
                            left + paneWidth / 2,
                            top + height / 2,
                            paneWidth,
                            height,
                            0
                        );
                    HorizontalRectangleElement info = new HorizontalRectangleElement(
                        item,
                        this,
                        points,
                        tickRect,
                        pos.Value
                    );

                    // The raw tick is stored on the element; OnLayoutCompleted reads it back
                    // through _getTick to place the region again.
                    info._setTick(tick);
                    ArrayExtensions.Push(map, new IAxisTick[] { info });
                }
            }

            return map;
        }

        /// <summary>
        /// Re-places every cached category view once layout is done, and returns early when the
        /// cache is null or empty.
        /// </summary>
        protected override void OnLayoutCompleted()
        {
            if (categoryValueCache == null || categoryValueCache.Count <= 0)
            {
                return;
            }

            IAxisScaleModel scaleModel = _scaleModel;

            double top = _plotRect().Top;
            // The slot width is an even share of the plot width per cached view, not the
            // range-based width used in CreateCategoryValueViews.
            double width = _plotRect().width / categoryValueCache.Count;
            double height = _plotRect().height;
            foreach (var current in categoryValueCache)
            {
                double? pos = scaleModel._value(current._getTick());
                if (pos.HasValue && !DoubleHelper.isNaN(pos))
                {
                    // The two half-width terms cancel, so each region ends up centered on its
                    // tick's scaled position.
                    RotatedShape rect =
                        new RotatedShape(
                            pos.Value - width / 2 + width / 2,
                            top + height / 2,
                            width,
                            height,
                            0
                        );
                    current._layout(rect);
                }
            }
        }

        /// <summary>
        /// Overflow beyond the axis rectangle becomes a margin. For example, a label bounds left of
        /// -15 against an axis left of 0 sets the left margin to 15. The margin setters are called
        /// only when there is overflow.
        /// </summary>
        protected override IRectangle ComputeLabelBounds()
        {
            IRectangle rect = base.ComputeLabelBounds();

            if (rect.Left < _rectangle().Left)
            {
                _setLeftMargin(
                    _rectangle().Left - rect.Left
                );
            }

            if (rect.right > _rectangle().right)
            {
                _setRightMargin(
                    rect.right - _rectangle().right
                );
            }

            return rect;
        }

        protected override IRectangle CreateClipRect()
        {
            IRectangle map = base.CreateClipRect();
            double? origin = _getAcutalOrigin();
            Position viewPos = getViewPosition();
            Position labelPos = getLabelPosition();
            // The clip area grows around the labels only when an origin exists and the labels are
            // not Center, or when the view position differs from the label position.
            if ((origin.HasValue && _labels() != AxisPosition.Center) || viewPos != labelPos)
            {
                foreach (var current in
                    _labelViews())
                {
                    // Each visible label adds the axis-aligned bounding box of its four rotated
                    // corners to the union.
                    if (current._isVisible() && _labels() != AxisPosition.Center)
                    {
                        RotatedShape rect =
                            current._getRotatedRectangle();
                        double minX = MathHelper.min(
                            rect.leftTop.X,
                            rect.rightTop.X,
                            rect.rightBottom.X,
                            rect.leftBottom.X
                        );
                        double maxY = MathHelper.max(
                            rect.leftTop.Y,
                            rect.rightTop.Y,
                            rect.rightBottom.Y,
                            rect.leftBottom.Y
                        );
                        double maxX = MathHelper.max(
                            rect.leftTop.X,
                            rect.rightTop.X,
                            rect.rightBottom.X,
                            rect.leftBottom.X
                        );
                        double minY = MathHelper.min(
                            rect.leftTop.Y,
                            rect.rightTop.Y,
                            rect.rightBottom.Y,
                            rect.leftBottom.Y
                        );
                        map = RectangleUtil
                            ._unionOfRectangles(new IRectangle[]
                            {
                                map,
                                new Rectangle(
                                    minX, minY,
                                    maxX - minX, maxY - minY
                                )
                            });
                    }
                }

                // The visible unit label likewise adds the bounding box of its rotated rectangle.
                IAxisOptionView group = GetUnitLabelView();
                if (group != null)
                {
                    if (group._isVisible())
                    {
                        PaddingOption3 padding =
                            group._getOption()
                                .textStyle.padding;
                        RotatedShape tickLabelRect =
                            group._getRotatedRectangle();
                        double minTickLabelX = MathHelper.min(
                            tickLabelRect
                                .leftTop.X,
                            tickLabelRect
                                .rightTop.X,
                            tickLabelRect
                                .rightBottom.X,
                            tickLabelRect
                                .leftBottom.X
                        );
                        double maxTickLabelX = MathHelper.max(
                            tickLabelRect
                                .leftTop.X,
                            tickLabelRect
                                .rightTop.X,
                            tickLabelRect
                                .rightBottom.X,
                            tickLabelRect
                                .leftBottom.X
                        );
                        double minTickLabelY = MathHelper.min(
                            tickLabelRect
                                .leftTop.Y,
                            tickLabelRect
                                .rightTop.Y,
                            tickLabelRect
                                .rightBottom.Y,
                            tickLabelRect
                                .leftBottom.Y
                        );
                        double maxTickLabelY = MathHelper.max(
                            tickLabelRect
                                .leftTop.Y,
                            tickLabelRect
                                .rightTop.Y,
                            tickLabelRect
                                .rightBottom.Y,
                            tickLabelRect
                                .leftBottom.Y
                        );
                        Rectangle labelRect = new Rectangle(
                            minTickLabelX,
                            minTickLabelY,
                            maxTickLabelX - minTickLabelX,
                            maxTickLabelY - minTickLabelY
                        );
                        // Padding is added horizontally when the axis position is Less and
                        // vertically when it is Center; any other position adds no padding.
                        if (_position() == AxisPosition.Less)
                        {
                            if (padding != null)
                            {
                                labelRect.Left -=
                                    padding.left.value;
                                labelRect.width +=
                                    padding.left.value +
                                    padding.right.value;
                            }
                        }
                        else if (_position() == AxisPosition.Center)
                        {
                            if (padding != null)
                            {
                                labelRect.Top -=
                                    padding.top.value;
                                labelRect.height +=
                                    padding.top.value +
                                    padding.bottom.value;
                            }
                        }

                        map = RectangleUtil
                            ._unionOfRectangles(new IRectangle[]
                            {
                                map,
                                labelRect
                            });
                    }
                }
            }

            // Finally, the margins from ComputeLabelBounds widen the clip area. For example, left
            // 10, width 200 and margins 5 and 8 give left 5 and width 213.
            map.Left -= _getLeftMargin();
            map.width += _getLeftMargin() +
                         _getRightMargin();
            return map;
        }
    }
}
