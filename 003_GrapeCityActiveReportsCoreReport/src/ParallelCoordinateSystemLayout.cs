/*
 * Lays out a parallel-axis chart, where category axes are stacked as horizontal strips one above
 * another inside a container rectangle. CreateCoordinateSystem gathers the axis views, reads the
 * title position, title gap and minimum plot size from the definition, and asks
 * LayoutPlotRectangle for the plot rectangle. LayoutPlotRectangle measures the axes and their
 * titles to reserve space above, below and beside the plot. The layout loop then gives each axis
 * an equal-height strip and each title a box on the chosen side. The render state's overlap flag
 * and content rectangle are set only while the axes are laid out.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization;
    using GrapeCity.DataVisualization.Options;

    /// <summary>
    /// Inherits ComputeRelativeSize, which CreateCoordinateSystem uses to resolve the plot area's
    /// inner minimum size against the container rectangle.
    /// </summary>
    internal class ParallelCoordinateSystemLayout : RelativeSizeCalculator
    {
        /// <summary>
        /// Divides the rectangle's height by the axis count reduced by a loader value.
        /// CreateCoordinateSystem returns early unless the count is greater than that same value,
        /// so on that path the integer divisor is at least one.
        /// </summary>
        private double GetAxisSpacing(IRectangle a, List<ICategoryAxisLineView> b)
        {
            var c = b.Count;
            return a.height / (c - ChartDataLoader.GetIntValue(1));
        }

        private IRectangle LayoutPlotRectangle(IRectangle a, IRenderSurface b, List<ICategoryAxisLineView> c, TitlePosition d, double e, IRectangle f,
            ISize g)
        {
            #region - Магия размещения -

            // The first and last axes are measured against the whole container so their title and
            // label extents can set the space reserved above and below the plot.
            var lastAxisIndex = c.Count - ChartDataLoader.GetIntValue(1);
            var firstAxisMeasureResult = c[ChartDataLoader.GetIntValue(0)]._measure(b,
                new RegionSize(a.width, a.height));
            var lastAxisMeasureResult =
                c[lastAxisIndex]._measure(b, new RegionSize(a.width, a.height));
            // The working rectangle starts from a.clone(). The rest of the method grows and shifts
            // it while comparing it against a's bounds.
            var plotHeight = a.clone();

            var titleOffset = firstAxisMeasureResult._titleSize.height / ChartDataLoader.GetDoubleValue(16);
            // The bottom reserve is the larger of the scaled last-axis title height and the height
            // of that axis's labels plus lines.
            var bottomOffset = (lastAxisMeasureResult._titleSize.height / ChartDataLoader.GetDoubleValue(16)).larger(lastAxisMeasureResult._lablesSize.height + lastAxisMeasureResult._linesSize.height);
            plotHeight.Top += titleOffset;
            plotHeight.height -= titleOffset;
            plotHeight.height -= bottomOffset;
            // Enforces a minimum plot height as a loader fraction of the container height. For
            // example, with a minimum of 200 and a plot height of 150, the shortfall is 50. If
            // only 30 is free below the plot, Top moves up by 20 so the restored height still
            // fits.
            var renderHeight = a.height * ChartDataLoader.GetDoubleValue(34);
            if (plotHeight.height < renderHeight)
            {
                var diff = renderHeight - plotHeight.height;
                var diffR = a.bottom - plotHeight.bottom;
                if (diffR > diff)
                {
                    plotHeight.height = renderHeight;
                }
                else
                {
                    plotHeight.height = renderHeight;
                    plotHeight.Top -= (diff - diffR);
                }
            }

            // First-pass spacing between axes, used as each strip's height while measuring.
            var minHeight = GetAxisSpacing(plotHeight, c);

            var radLabelsMaxHeight = ChartDataLoader.GetDoubleValue(0);
            var radLabelsMaxWidth = ChartDataLoader.GetDoubleValue(0);

            var lineMaxWidth = ChartDataLoader.GetDoubleValue(0);

            // Measures every axis at its strip height to find the widest title and the largest
            // label overhang at the plot's two horizontal ends.
            for (var i = ChartDataLoader.GetIntValue(0); i < c.Count; i += ChartDataLoader.GetIntValue(1))
            {
                var axis = c[i];
                // The last axis has no strip below it, so it is measured against whatever room
                // remains between the plot bottom and the container bottom.
                var h = (i == lastAxisIndex ? a.bottom - plotHeight.bottom : minHeight);
                var mr = axis._measure(b, new RegionSize(a.width, h));

                var tv = axis._titleView();

                if (tv != null)
                {
                    // The first and last titles may extend into the reserved top or bottom band,
                    // so their height budget is that band plus a fraction of the spacing. Middle
                    // titles use the size the axis measure already reported.
                    if (i == 0 == true)
                    {
                        var tb = new RegionSize(a.width, plotHeight.Top - a.Top + minHeight / ChartDataLoader.GetDoubleValue(16));
                        var mtr = tv._measure(b, tb);
                        lineMaxWidth = lineMaxWidth.larger(mtr.Size.width);
                    }
                    else if (i == lastAxisIndex)
                    {
                        var tb = new RegionSize(a.width, a.bottom - plotHeight.bottom + minHeight / ChartDataLoader.GetDoubleValue(16));
                        var mtr = tv._measure(b, tb);
                        lineMaxWidth = lineMaxWidth.larger(mtr.Size.width);
                    }
                    else
                    {
                        lineMaxWidth = lineMaxWidth.larger(mr._titleSize.width);
                    }
                }

                var ticksLabels = axis._majorTickLabelViews();
                var len = ticksLabels.Count;
                var labelsPosition = axis._labels();
                if (len > ChartDataLoader.GetIntValue(0))
                {
                    if (labelsPosition != (AxisPosition)ChartDataLoader.GetIntValue(0))
                    {
                        // A null correct angle is treated as the loader's zero-angle value.
                        var theta = axis._getCorrectAngle() == null ? ChartDataLoader.GetDoubleValue(0) : (double)axis._getCorrectAngle();
                        var reversed = axis._scaleModel._getReversed();
                        var reverse = (int)labelsPosition.GetValueOrDefault() == ChartDataLoader.GetIntValue(3) ? ChartDataLoader.GetIntValue(0) != 0 : (int)axis._position() == ChartDataLoader.GetIntValue(1);
                        // When the scale is reversed the label order is swapped, so first and last
                        // refer to the labels drawn at the start and end of the axis.
                        var first = reversed == true ? ticksLabels[len - ChartDataLoader.GetIntValue(1)] : ticksLabels[ChartDataLoader.GetIntValue(0)];
                        var last = reversed == true ? ticksLabels[ChartDataLoader.GetIntValue(0)] : ticksLabels[len - ChartDataLoader.GetIntValue(1)];

                        var firstLabelSize = axis._measureLabelSize(b, new RegionSize(a.width, h), first);
                        var lastLabelSize = axis._measureLabelSize(b, new RegionSize(a.width, h), last);

                        // Unrotated labels overhang by a fraction of their width. The first
                        // label's overhang feeds radLabelsMaxHeight and the last label's feeds
                        // radLabelsMaxWidth, despite the names.
                        if (theta == ChartDataLoader.GetDoubleValue(0))
                        {
                            radLabelsMaxHeight = radLabelsMaxHeight.larger(firstLabelSize.width / ChartDataLoader.GetDoubleValue(16));
                            radLabelsMaxWidth = radLabelsMaxWidth.larger(lastLabelSize.width / ChartDataLoader.GetDoubleValue(16));
                        }
                        else if (theta >= ChartDataLoader.GetDoubleValue(18) || theta <= ChartDataLoader.GetDoubleValue(91))
                        {
                            radLabelsMaxHeight = radLabelsMaxHeight.larger(firstLabelSize.height / ChartDataLoader.GetDoubleValue(16));
                            radLabelsMaxWidth = radLabelsMaxWidth.larger(lastLabelSize.height / ChartDataLoader.GetDoubleValue(16));
                        }
                        else
                        {
                            // Rotated labels project onto the axis direction using the sine or
                            // cosine of the absolute angle, converted from degrees. Whether the
                            // sign of theta matches reverse selects which dimension of the label
                            // is projected.
                            radLabelsMaxHeight = radLabelsMaxHeight.larger(theta > ChartDataLoader.GetDoubleValue(0) == reverse ? MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(theta))) * firstLabelSize.height : MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(theta))) * firstLabelSize.width);
                            radLabelsMaxWidth = radLabelsMaxWidth.larger(theta > ChartDataLoader.GetDoubleValue(0) == reverse ? MathHelper.cos(MathHelpers._degreeToRadian(MathHelper.abs(theta))) * lastLabelSize.width : MathHelper.sin(MathHelpers._degreeToRadian(MathHelper.abs(theta))) * lastLabelSize.height);
                        }
                    }
                }
            }

            var gap = ChartDataLoader.GetDoubleValue(30);
            var minPlotWidth = a.width * ChartDataLoader.GetDoubleValue(34);
            // With the first title position, titles sit left of the plot, so the title width plus
            // gap comes off the left and the last label's overhang comes off the right.
            if ((int)d == 0)
            {
                var finalWidth = lineMaxWidth + gap;
                var valueAxisRadLabelMaxWidth = radLabelsMaxWidth;
                plotHeight.Left += finalWidth;
                plotHeight.width -= finalWidth;
                plotHeight.width -= valueAxisRadLabelMaxWidth;
                // If the minimum plot width is not met, the plot widens back toward the left edge,
                // but Left never goes past a.Left.
                if (plotHeight.width < minPlotWidth)
                {
                    var widthDiff = minPlotWidth - plotHeight.width;
                    plotHeight.width = minPlotWidth;
                    plotHeight.Left = a.Left.larger(plotHeight.Left - widthDiff);
                }
            }
            else if ((int)d == ChartDataLoader.GetIntValue(1))
            {
                // With the other title position, titles sit on the right, so the first label's
                // overhang comes off the left and the title width plus gap comes off the right.
                var labelOffset = radLabelsMaxHeight;
                var retroWidth = lineMaxWidth + gap;
                plotHeight.Left += labelOffset;
                plotHeight.width -= labelOffset;
                plotHeight.width -= retroWidth;
                if (plotHeight.width < minPlotWidth)
                {
                    plotHeight.width = minPlotWidth;
                    // After restoring the minimum width, the rectangle is shifted left by any
                    // overflow past the container's right edge.
                    if (plotHeight.right > a.right)
                    {
                        var wtf = plotHeight.right - a.right;
                        plotHeight.Left -= wtf;
                    }
                }
            }
            // The margins rectangle from the render state takes precedence. The computed minimum
            // size is applied only when no margins rectangle is given.
            if (f != null)
            {
                ClampRect(plotHeight, f);
            }
            else if (g != null)
            {
                EnsureMinSize(plotHeight, g, a);
            }
            // Axes were measured with the first-pass spacing. They are measured again only if
            // clamping or resizing changed the spacing, which is tested by exact comparison.
            var finalHeight = GetAxisSpacing(plotHeight, c);
            if (finalHeight != minHeight)
            {
                for (var i = ChartDataLoader.GetIntValue(0); i < c.Count; i += ChartDataLoader.GetIntValue(1))
                {
                    var axis = c[i];
                    var h = (i == lastAxisIndex ? a.bottom - plotHeight.bottom : finalHeight);
                    axis._measure(b, new RegionSize(a.width, h));
                }
            }

            for (var i = ChartDataLoader.GetIntValue(0); i < c.Count; i += ChartDataLoader.GetIntValue(1))
            {
                var axis = c[i];
                var tv = axis._titleView();
                if (tv != null)
                {
                    // Titles get the space between the container edge and the plot on their side,
                    // less the title gap e.
                    var avalibleWidth = d == 0 ? plotHeight.Left - a.Left - e : a.right - plotHeight.right - e;
                    if (i == 0 == true)
                    {
                        tv._measure(b, new RegionSize(avalibleWidth, plotHeight.Top - a.Top + finalHeight / ChartDataLoader.GetDoubleValue(16)));
                    }
                    else if (i == lastAxisIndex)
                    {
                        tv._measure(b, new RegionSize(avalibleWidth, a.bottom - plotHeight.bottom + finalHeight / ChartDataLoader.GetDoubleValue(16)));
                    }
                    else
                    {
                        tv._measure(b, new RegionSize(avalibleWidth, finalHeight));
                    }
                }
            }

            return plotHeight;

            #endregion
        }

        /// <summary>
        /// Grows a to at least size b within container c. Extra width goes to the right when there
        /// is room, otherwise Left moves by the shortfall. For example, a width of 80, a preferred
        /// width of 100 and 5 free on the right move Left by 15 and set the width to 100. Height
        /// grows by moving Top up, but not above c.Top.
        /// </summary>
        private void EnsureMinSize(IRectangle a, ISize b, IRectangle c)
        {
            if (a.width < b.width)
            {
                var preferedWidth = b.width;
                var wDiff = preferedWidth - a.width;
                var rightDiff = c.right - a.right;
                if (rightDiff >= wDiff)
                {
                    a.width += wDiff;
                }
                else
                {
                    a.Left -= wDiff - rightDiff;
                    a.width += wDiff;
                }
            }
            if (a.height < b.height)
            {
                var preferedHeight = b.height;
                var hDiff = preferedHeight - a.height;
                a.Top = c.Top.larger(a.Top - hDiff);
                a.height += hDiff;
            }
        }

        /// <summary>
        /// Accepts only axis container views whose definition type equals the decoded resource
        /// text. The final as-cast still yields null if the view is not an AxisSize.
        /// </summary>
        protected override AxisSize FilterView(ICoordinateSystemView a)
        {
            if ((a is IAxisContainerView) == false)
            {
                return null;
            }
            if (a._getDefinition()._getType() != TextResources.DecodeText("", 59570))
            {
                return null;
            }
            return a as AxisSize;
        }

        protected override IPlotRects CreateCoordinateSystem(AxisSize a, IRenderSurface b, IRenderState c, IRectangle d)
        {
            var axisViews = new List<ICategoryAxisLineView>();
            ((IAxisContainerView)a)._traverseAxisView<IEventState>(new IViewVisitor<ICategoryAxisView, IEventState>((axisView, axisUsage) =>
            {
                axisViews.Push((ICategoryAxisLineView)axisView);
            }), null);
            // Too few axes to space out: returns a coordinate system with no rectangles, before
            // any state flag is touched.
            if (axisViews.Count <= ChartDataLoader.GetIntValue(1))
            {
                return new PlotCoordinateSystem(null, null);
            }
            // Overlap checking is switched on for the axis layouts below and switched off again
            // after the loop.
            c._checkOverlap = ChartDataLoader.GetIntValue(1) != 0;
            var axisDefinition = (IParallelAxisOptionSource)a._getDefinition();
            var parallelAxisOption = axisDefinition._getParallelAxisOption();
            // Missing parallel-axis options fall back to a loader title position and a loader gap.
            var titlePosition = (TitlePosition)((parallelAxisOption != null) ? ((int)parallelAxisOption.titlePosition) : ChartDataLoader.GetIntValue(0));
            var titleGap = ((parallelAxisOption == null || !parallelAxisOption.titleGap.HasValue) ? ChartDataLoader.GetDoubleValue(30) : ((double)parallelAxisOption.titleGap.Value));
            // This margins rectangle may be null, in which case LayoutPlotRectangle applies the
            // minimum size instead.
            IRectangle plotsMarginUsingRectangle = c._plotsMarginRectangle;
            ISize plotMinSize = ComputeRelativeSize(d, axisDefinition._getPlotAreaOption().innerMinSize);
            var plotContentRectangle = LayoutPlotRectangle(d, b, axisViews, titlePosition, titleGap, plotsMarginUsingRectangle, plotMinSize);
            var count = axisViews.Count;
            var plotContentRectangle1 = plotContentRectangle.Top;
            var finalHeight = GetAxisSpacing(plotContentRectangle, axisViews);
            for (var i = ChartDataLoader.GetIntValue(0); i < count; i += ChartDataLoader.GetIntValue(1))
            {
                // Each strip starts at the plot top plus i spacings. For example, a top of 50 and
                // a spacing of 40 put the third axis at 130.
                var single = plotContentRectangle1 + i * finalHeight;
                // The last strip stretches to the container bottom when that is taller than the
                // spacing. For example, a bottom of 300 and a strip top of 170 give 130.
                var single1 = (i == (count - ChartDataLoader.GetIntValue(1)) ? (d.bottom - single).larger(finalHeight) : finalHeight);
                double titleHeight;
                double titleTop;
                if (i == 0)
                {
                    titleHeight = plotContentRectangle.Top - d.Top + finalHeight / ChartDataLoader.GetDoubleValue(16);
                    titleTop = d.Top;
                }
                else if (i == (count - ChartDataLoader.GetIntValue(1)))
                {
                    titleHeight = d.bottom - plotContentRectangle.bottom + finalHeight / ChartDataLoader.GetDoubleValue(16);
                    // Titles after the first start a fraction of the spacing above their strip,
                    // which matches the extra height budgeted in the measure passes.
                    titleTop = single - finalHeight / ChartDataLoader.GetDoubleValue(16);
                }
                else
                {
                    titleHeight = finalHeight;
                    titleTop = single - finalHeight / ChartDataLoader.GetDoubleValue(16);
                }
                var chartAxisPlacement = new Rectangle(plotContentRectangle.Left, single, plotContentRectangle.width, single1);
                IRectangle chartBoxPlacement0;
                // The title box spans from the container edge to the plot, less titleGap, on the
                // side that titlePosition selects.
                if ((int)titlePosition == 0)
                {
                    var num = chartAxisPlacement.Left - titleGap - d.Left;
                    chartBoxPlacement0 = new Rectangle(d.Left, titleTop, num, titleHeight);
                }
                else
                {
                    var num1 = d.right - (chartAxisPlacement.right + titleGap);
                    chartBoxPlacement0 = new Rectangle(chartAxisPlacement.right + titleGap, titleTop, num1, titleHeight);
                }
                var axis = axisViews[i];
                // The axis scale maps onto the strip's horizontal extent, so every axis shares the
                // plot's left and right pixel range.
                axis._scaleModel._setRange(new List<double>()
                {
                    chartAxisPlacement.Left,
                    chartAxisPlacement.right
                });
                // The content rectangle is placed on the shared render state only for the duration
                // of this axis's layout, then cleared so later layouts do not pick it up.
                c._lineCartesianCoordinateSystemContent = plotContentRectangle;
                axis._layout(b, chartAxisPlacement, c);
                c._lineCartesianCoordinateSystemContent = null;
                var tv = axis._titleView();
                if (tv != null)
                {
                    tv._layout(b, chartBoxPlacement0, c);
                }
            }
            c._checkOverlap = ChartDataLoader.GetIntValue(0) != 0;
            // The same plot rectangle is passed for both rectangles of the coordinate system.
            return new PlotCoordinateSystem(plotContentRectangle, plotContentRectangle);
        }
    }
}
