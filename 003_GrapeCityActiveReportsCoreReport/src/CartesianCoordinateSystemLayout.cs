/*
 * Lays out a Cartesian coordinate system inside a given area. It turns the padding into pixel
 * margins, shrinks the area to the inner plot bounds and sets those bounds as the range of every
 * axis scale. It then measures and places each vertical axis band, followed by each horizontal
 * one. An axis sits either on the line where its origin falls on the first axis of the other
 * direction, or outside the inner bounds, where it takes space by reducing the shared padding. The
 * render state holds the content and other-side rectangles only while each axis layout call runs.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using NumericOptionType = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CartesianCoordinateSystemLayout : CoordinateSystemLayoutBase<ICartesianAxisTraversal>
    {
        /// <summary>
        /// Padding source, read on each layout; when it yields null, a default set of edges is
        /// built instead.
        /// </summary>
        private readonly IPaddingHolder _styling;

        public CartesianCoordinateSystemLayout(IPaddingHolder styling)
        {
            this._styling = styling;
        }

        /// <summary>
        /// Accepts the model only when it is both a Cartesian coordinate system and a Cartesian
        /// axis traversal; any other model yields null.
        /// </summary>
        protected override ICartesianAxisTraversal FilterView(ICoordinateSystemView model)
        {
            if (model is ICartesianCoordinateSystem && model is ICartesianAxisTraversal view)
            {
                return view;
            }
            else
            {
                return null;
            }
        }

        protected override IPlotRects CreateCoordinateSystem(ICartesianAxisTraversal t, IRenderSurface rendererAccess, IRenderState content, IRectangle size)
        {
            List<IAxisLabelMeasure> horizontalAxisViews = ArrayExtensions.asArray<IAxisLabelMeasure>(t._getHorizontalAxisViews());
            List<IAxisLabelMeasure> verticalAxisViews = ArrayExtensions.asArray<IAxisLabelMeasure>(t._getVerticalAxisViews());
            PaddingOption3 padding = this._styling.padding;
            if (padding == null)
            {
                // With no padding configured, left and right default to percentages of the area
                // width, and top and bottom default to pixel amounts.
                padding = new EdgeOffsetsOption(null, null);
                padding.left = ValueOptionFactory._percentageValueOption(ChartDataLoader.GetDoubleValue(50), null);
                padding.right = ValueOptionFactory._percentageValueOption(ChartDataLoader.GetDoubleValue(50), null);
                padding.top = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(51), null);
                padding.bottom = ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(51), null);
            }
            // Percentage edges scale by the area's size, using width for left and right and height
            // for top and bottom, while pixel edges pass through unchanged; for a 400-wide area, a
            // left percentage value of 0.1 gives 40.
            ElementMargin paddingValue = new ElementMargin(((padding.left.type == NumericOptionType.percentage) ? size.width * padding.left.value : padding.left.value), ((padding.top.type == NumericOptionType.percentage) ? size.height * padding.top.value : padding.top.value), ((padding.right.type == NumericOptionType.percentage) ? size.width * padding.right.value : padding.right.value), ((padding.bottom.type == NumericOptionType.percentage) ? size.height * padding.bottom.value : padding.bottom.value));
            IRectangle realRect = this.ComputeInnerBounds(size, paddingValue);
            IRectangle rectangle = null;
            IRectangle rectangle2 = null;
            // When scrolling, the axis ranges span an enlarged rectangle whose size is the inner
            // size divided by the view size, so a 600-wide inner area with a horizontal view size
            // of 0.5 gives 1200.
            if (t._canScroll())
            {
                Rectangle rectangle3 = new Rectangle(realRect.Left, realRect.Top, realRect.width / t._horizontalViewSize, realRect.height / t._verticalViewSize);
                this.ApplyAxisRanges(t, size, rectangle3, rendererAccess, true);
                rectangle = realRect;
                rectangle2 = rectangle3;
            }
            else
            {
                this.ApplyAxisRanges(t, size, realRect, rendererAccess, true);
                rectangle = realRect;
                rectangle2 = realRect;
            }
            // Vertical axes are laid out before horizontal ones, and each axis takes the first
            // axis of the other direction as the twin used to locate its origin line.
            foreach (IAxisLabelMeasure item in verticalAxisViews)
            {
                this.LayoutVerticalAxisView(item, rendererAccess, size, content, paddingValue, rectangle2, realRect, ArrayExtensions.Get<IAxisLabelMeasure>(horizontalAxisViews, 0));
            }
            foreach (IAxisLabelMeasure item2 in horizontalAxisViews)
            {
                this.LayoutHorizontalAxisView(item2, rendererAccess, size, content, paddingValue, rectangle2, realRect, ArrayExtensions.Get<IAxisLabelMeasure>(verticalAxisViews, 0));
            }
            // The first argument is the rectangle the axis ranges were set from, and the second is
            // the padded inner bounds.
            return new PlotCoordinateSystem(rectangle2, rectangle);
        }

        /// <summary>
        /// The range runs from the bottom edge to the top edge, so the first end of the scale maps
        /// to the larger screen y; isFinal picks _setRange over _internalSetRange.
        /// </summary>
        protected void ApplyVerticalRange(IAxisLabelMeasure axisView, IRectangle rect, bool isFinal)
        {
            if (isFinal)
            {
                axisView._scaleModel._setRange(new List<double> { rect.bottom, rect.Top });
            }
            else
            {
                axisView._scaleModel._internalSetRange(new List<double> { rect.bottom, rect.Top });
            }
        }

        /// <summary>
        /// The horizontal range runs from the left edge to the right edge, with the same isFinal
        /// choice of setter as the vertical range.
        /// </summary>
        protected virtual void ApplyHorizontalRange(IAxisLabelMeasure axisView, IRectangle rect, bool isFinal)
        {
            if (isFinal)
            {
                axisView._scaleModel._setRange(new List<double> { rect.Left, rect.right });
            }
            else
            {
                axisView._scaleModel._internalSetRange(new List<double> { rect.Left, rect.right });
            }
        }

        /// <summary>
        /// Insets a rectangle by padding; when opposite paddings exceed the size, that dimension
        /// collapses to zero at the middle of the overflow. For example, left 0, width 100 and
        /// padding 60 on each side give width -20, so left becomes 60 - 10 = 50 and width becomes
        /// 0.
        /// </summary>
        protected IRectangle ComputeInnerBounds(IRectangle rect, IBounds padding)
        {
            double width, height;
            double left = rect.Left + padding._getLeft();
            double top = rect.Top + padding._getTop();
            width = rect.width - padding._getLeft() - padding._getRight();
            height = rect.height - padding._getTop() - padding._getBottom();
            if (width < 0d)
            {
                left -= (-width / 2d);
                width = 0d;
            }
            if (height < 0d)
            {
                top -= (-height / 2d);
                height = 0d;
            }
            return new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Measures the horizontal axis against the plot width and the full area height, then picks
        /// its vertical placement and lays it out.
        /// </summary>
        protected virtual void LayoutHorizontalAxisView(IAxisLabelMeasure horizontalAxisView, IRenderSurface rendererAccess, IRectangle size, IRenderState content, ElementMargin padding, IRectangle rect, IRectangle newRect, IAxisLabelMeasure twinVerticalAxisView)
        {
            RegionSize size2 = new RegionSize(rect.width, size.height);
            List<double> sizes = this.MeasureHorizontalAxisSize(horizontalAxisView, size2, rendererAccess);
            // The first value is the axis band thickness, and the second is the thickness of the
            // opposite-side band, which is zero when the axis has none.
            double num = ArrayExtensions.Get<double>(sizes, 0);
            double num2 = ArrayExtensions.Get<double>(sizes, 1);
            double? num3 = horizontalAxisView._getAcutalOrigin();
            Position viewPosition = horizontalAxisView.getViewPosition();
            Position labelPosition = horizontalAxisView.getLabelPosition();
            bool num4 = horizontalAxisView._hasOtherSide();
            // Inner bounds come from the current padding; an earlier axis that reduced the padding
            // has moved these edges outward, so this axis stacks beyond it.
            IRectangle rectangle = this.ComputeInnerBounds(size, padding);
            double? value = null;
            // An origin only counts when a twin vertical axis exists, whose scale converts the
            // origin into a y coordinate.
            if (num3 != null && twinVerticalAxisView != null)
            {
                value = twinVerticalAxisView._scaleModel._value(num3);
            }
            Rectangle value2 = new Rectangle(rect.Left, 0d, rect.width, num);
            Rectangle value3 = (num4 ? new Rectangle(rect.Left, 0d, rect.width, num2) : null);
            // When anchored to the origin line, a top band ends on the line and a bottom band
            // starts on it, and the padding is left untouched.
            if (value != null)
            {
                if (viewPosition == Position.Top)
                {
                    value2.Top = value.Value - num;
                }
                else if (viewPosition == Position.Bottom)
                {
                    value2.Top = value.Value;
                }
            }
            else if (viewPosition == Position.Top)
            {
                // When not anchored, the band sits just outside the inner top edge, and the
                // padding shrinks by the band's thickness to claim that space.
                value2.Top = rectangle.Top - num;
                padding.Top -= num;
            }
            else if (viewPosition == Position.Bottom)
            {
                value2.Top = rectangle.bottom;
                padding._bottom -= num;
            }
            // The opposite-side band is placed outside the inner bounds by its label position,
            // even when the main band is anchored to the origin.
            if (value3 != null)
            {
                if (labelPosition == Position.Top)
                {
                    value3.Top = rectangle.Top - num2;
                    padding.Top -= num2;
                }
                else if (labelPosition == Position.Bottom)
                {
                    value3.Top = rectangle.bottom;
                    padding._bottom -= num2;
                }
            }
            // The content rectangle spans the plot width and the inner bounds' height. Both it and
            // the other-side rectangle are set only around _layout and cleared afterwards, so a
            // later axis never reads stale values.
            content._lineCartesianCoordinateSystemContent = new Rectangle(rect.Left, rect.Top, rect.width, newRect.height);
            if (num4)
            {
                content._otherSideRect = value3;
                horizontalAxisView._layout(rendererAccess, value2, content);
                content._otherSideRect = null;
            }
            else
            {
                horizontalAxisView._layout(rendererAccess, value2, content);
            }
            content._lineCartesianCoordinateSystemContent = null;
        }

        /// <summary>
        /// Mirrors the horizontal layout: it measures against the full area width and the plot
        /// height, then places the band left or right of the inner bounds or on the twin horizontal
        /// axis's origin line.
        /// </summary>
        protected virtual void LayoutVerticalAxisView(IAxisLabelMeasure verticalAxisView, IRenderSurface rendererAccess, IRectangle size, IRenderState content, ElementMargin padding, IRectangle rect, IRectangle newRect, IAxisLabelMeasure twinHorizontalAxisView)
        {
            RegionSize size2 = new RegionSize(size.width, rect.height);
            List<double> sizes = this.MeasureVerticalAxisSize(verticalAxisView, size2, rendererAccess);
            double num = ArrayExtensions.Get<double>(sizes, 0);
            double num2 = ArrayExtensions.Get<double>(sizes, 1);
            double? num3 = verticalAxisView._getAcutalOrigin();
            Position viewPosition = verticalAxisView.getViewPosition();
            Position labelPosition = verticalAxisView.getLabelPosition();
            bool num4 = verticalAxisView._hasOtherSide();
            IRectangle rectangle = this.ComputeInnerBounds(size, padding);
            double? value = null;
            if (num3 != null && twinHorizontalAxisView != null)
            {
                value = twinHorizontalAxisView._scaleModel._value(num3);
            }
            Rectangle value2 = new Rectangle(0d, rect.Top, rect.height, num);
            Rectangle value3 = (num4 ? new Rectangle(0d, rect.Top, rect.height, num2) : null);
            // With an origin value, a left band starts at value minus its thickness and a right
            // band starts at value.
            if (value != null)
            {
                if (viewPosition == Position.Left)
                {
                    value2.Left = value.Value - num;
                }
                else if (viewPosition == Position.Right)
                {
                    value2.Left = value.Value;
                }
            }
            else if (viewPosition == Position.Left)
            {
                value2.Left = rectangle.Left - num;
                padding.Left -= num;
            }
            else if (viewPosition == Position.Right)
            {
                value2.Left = rectangle.right;
                padding._right -= num;
            }
            if (value3 != null)
            {
                if (labelPosition == Position.Left)
                {
                    value3.Left = rectangle.Left - num2;
                    padding.Left -= num2;
                }
                else if (labelPosition == Position.Right)
                {
                    value3.Left = rectangle.right;
                    padding._right -= num2;
                }
            }
            content._lineCartesianCoordinateSystemContent = new Rectangle(rect.Left, rect.Top, newRect.width, rect.height);
            if (value3 != null)
            {
                content._otherSideRect = value3;
                verticalAxisView._layout(rendererAccess, value2, content);
                content._otherSideRect = null;
            }
            else
            {
                verticalAxisView._layout(rendererAccess, value2, content);
            }
            content._lineCartesianCoordinateSystemContent = null;
        }

        /// <summary>
        /// Returns [axis thickness, other-side thickness]. The suggested height bounds the
        /// measuring region and caps the measured value; a forced height then replaces it, and a
        /// forced maximum caps it last, so the maximum wins. For example, a suggestion of 40 with a
        /// measured 55 gives 40, a forced 30 gives 30, and a maximum of 25 gives 25.
        /// </summary>
        protected List<double> MeasureHorizontalAxisSize(IAxisLabelMeasure axisView, ISize size, IRenderSurface rendererAccess)
        {
            double num = 0d;
            double num2 = 0d;
            double num3 = axisView._getSuggestHeight(size.height);
            IAxisSizeView measuredSizes = axisView._measure(rendererAccess, new RegionSize(size.width, num3));
            // With labels on the other side, only the lines part is capped, and the label height
            // is returned uncapped as the second value.
            if (axisView._hasOtherSide())
            {
                num = ((measuredSizes._linesSize.height > num3) ? num3 : measuredSizes._linesSize.height);
                num2 = measuredSizes._lablesSize.height;
            }
            else
            {
                num = ((measuredSizes.Size.height > num3) ? num3 : measuredSizes.Size.height);
            }
            double? num5 = axisView._getForceHeight(size.height);
            if (num5 != null)
            {
                num = num5.Value;
            }
            double? num6 = axisView._getForceMaxHeight(size.height);
            if (num6 != null && num > num6)
            {
                num = num6.Value;
            }
            return new List<double> { num, num2 };
        }

        /// <summary>
        /// Follows the same steps as the horizontal measure, except that the suggestion, forced
        /// value and maximum come from the width-based getters.
        /// </summary>
        protected List<double> MeasureVerticalAxisSize(IAxisLabelMeasure axisView, ISize size, IRenderSurface rendererAccess)
        {
            double num = 0d;
            double num2 = 0d;
            double num3 = axisView._getSuggestWidth(size.width);
            IAxisSizeView measuredSizes = axisView._measure(rendererAccess, new RegionSize(num3, size.height));
            if (axisView._hasOtherSide())
            {
                num = ((measuredSizes._linesSize.height > num3) ? num3 : measuredSizes._linesSize.height);
                num2 = measuredSizes._lablesSize.height;
            }
            else
            {
                num = ((measuredSizes.Size.height > num3) ? num3 : measuredSizes.Size.height);
            }
            double? num5 = axisView._getForceWidth(size.width);
            if (num5 != null)
            {
                num = num5.Value;
            }
            double? num6 = axisView._getForceMaxWidth(size.width);
            if (num6 != null && num > num6)
            {
                num = num6.Value;
            }
            return new List<double> { num, num2 };
        }

        /// <summary>
        /// Applies the same rectangle to every vertical and horizontal axis scale. Each view is
        /// cast to IAxisLabelMeasure, so a view that does not implement it throws
        /// InvalidCastException.
        /// </summary>
        private void ApplyAxisRanges(ICartesianAxisTraversal t, IRectangle size, IRectangle rect, IRenderSurface rendererAccess, bool isFinal)
        {
            foreach (IAxisView verticalAxisView in t._getVerticalAxisViews())
            {
                this.ApplyVerticalRange((IAxisLabelMeasure)verticalAxisView, rect, isFinal);
            }
            foreach (IAxisView horizontalAxisView in t._getHorizontalAxisViews())
            {
                this.ApplyHorizontalRange((IAxisLabelMeasure)horizontalAxisView, rect, isFinal);
            }
        }
    }
}
