/*
 * Layout policy that splits the horizontal space into two halves around a vertical axis. Before
 * the base layout runs, CreateCoordinateSystem measures the first vertical axis and stores its
 * width in plotLeftTitleHeight. ApplyHorizontalRange and LayoutVerticalAxisView then read that
 * field. Each horizontal scale gets half of what remains, and the vertical axis sits in the gap
 * between the halves.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using _baseClass = LineCoordinateLayoutPolicy;
    internal class ScaleRangeLayoutPolicy : _baseClass
    {
        /// <summary>
        /// Width of the first vertical axis, kept between the measuring step and the range and axis
        /// layout steps.
        /// </summary>
        double plotLeftTitleHeight = 0.0d;
        public ScaleRangeLayoutPolicy(IPaddingHolder args) : base(args)
        {
        }
        protected override IPlotRects CreateCoordinateSystem(ICartesianAxisTraversal axisViewsHolder, IRenderSurface graphics, IRenderState ctx, IRectangle container)
        {
            // The width is measured before the base layout runs, so steps that the base runs
            // during this pass see the current value.
            plotLeftTitleHeight = this._measurePlotLeftTitle(graphics, container, axisViewsHolder);
            return base.CreateCoordinateSystem(axisViewsHolder, graphics, ctx, container);
        }
        /// <summary>
        /// For example, Left 0, width 400 and an axis width of 40 give halves of 180. A forward
        /// axis gets [220, 400], any other axis gets [0, 180], and the 40-wide gap between them
        /// holds the vertical axis.
        /// </summary>
        protected override void ApplyHorizontalRange(IAxisLabelMeasure execute, IRectangle container, bool noAnimation)
        {
            var newWidth = container.width - plotLeftTitleHeight;
            if (execute._getIsForwardDirection() == true)
            {
                // When noAnimation is true the range is set through _setRange, otherwise through
                // _internalSetRange. The bounds are the same in both cases.
                if (noAnimation)
                    execute._scaleModel._setRange(new List<double> { container.right - newWidth * 0.5, container.right });
                else
                    execute._scaleModel._internalSetRange(new List<double> { container.right - newWidth * 0.5, container.right });
            }
            else
            {
                if (noAnimation)
                    execute._scaleModel._setRange(new List<double> { container.Left, container.Left + newWidth * 0.5 });
                else
                    execute._scaleModel._internalSetRange(new List<double> { container.Left, container.Left + newWidth * 0.5 });
            }
        }
        protected override void LayoutVerticalAxisView(IAxisLabelMeasure VerticalAxisLayout, IRenderSurface Graphics, IRectangle MainRect, IRenderState Context, ElementMargin AxisGroupAxisTickSizeDelection, IRectangle axisgLayoutInfos, IRectangle verticalAxisLayout, IAxisLabelMeasure VerticalAxisView)
        {
            var newWidth = verticalAxisLayout.width - plotLeftTitleHeight;
            // The axis rectangle starts where the left half ends, so with the numbers above it
            // starts at x = 180.
            var axisRect = new Rectangle(verticalAxisLayout.Left + newWidth * 0.5, axisgLayoutInfos.Top, axisgLayoutInfos.height, plotLeftTitleHeight);
            // The plot rectangle is visible to the axis's OnBeforeLayout only while _layout runs,
            // and is cleared right after it.
            Context._lineCartesianCoordinateSystemContent = new Rectangle(axisgLayoutInfos.Left, axisgLayoutInfos.Top, verticalAxisLayout.width, axisgLayoutInfos.height);
            VerticalAxisLayout._layout(Graphics, axisRect, Context);
            Context._lineCartesianCoordinateSystemContent = null;
        }

        private double _measurePlotLeftTitle(IRenderSurface graphics, IRectangle container, ICartesianAxisTraversal axisViewsHolder)
        {
            var verticalAxisViews = axisViewsHolder._getVerticalAxisViews();
            // With no vertical axis, no width is reserved and both halves share the full width.
            if (verticalAxisViews.Count == 0)
                return 0.0d;

            var firstView = ArrayExtensions.Get(verticalAxisViews, 0);
            if (firstView is IAxisLabelMeasure axisView)
            {
                var axisSizes = this.MeasureVerticalAxisSize(axisView, container.Size, graphics);
                // An axis with another side reports its width in slot 1; otherwise slot 0 holds
                // it.
                if (axisView._hasOtherSide())
                    return ArrayExtensions.Get(axisSizes, 1);
                return ArrayExtensions.Get(axisSizes, 0);
            }
            return 0.0d;
        }
    }
}
