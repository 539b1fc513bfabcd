/*
 * Places callout labels for a radial bar chart around the bars' outer ring, each label joined to
 * its bar by a three-point connecting line. The entry method builds a working list of label views
 * and clears their overlap flags. It then computes each line and starting rectangle, restacks
 * labels per side so they fit the chart view vertically, and can mark overlapping labels as
 * hidden. Line points and rectangles are mutated in place on the shared label views, so later
 * steps depend on what earlier steps wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The constructor captures the layout center and ring radius once, so later changes to the
    /// chart view's geometry are not seen by this instance.
    /// </summary>
    internal class RadialBarLabelLayout : IDataLabelLayouter
    {
        /// <summary>
        /// Radial length of the first line segment, added to the ring radius to get the circle that
        /// middle points start on.
        /// </summary>
        private readonly double connectingLineLength;

        /// <summary>
        /// Horizontal length of the last segment, from the middle point out to the label.
        /// </summary>
        private readonly double connectingLineLength2;

        private readonly bool hideOverlap;

        private readonly IPoint center;

        private readonly double radius;

        private readonly IBarSeriesView chartView;

        public RadialBarLabelLayout(IBarSeriesView chartView , ICalloutLabel label)
        {
            // A label without a connecting line style falls back to a value from
            // ChartDataLoader.GetDoubleValue for both segment lengths.
            this.connectingLineLength = ((label.connectingLineStyle == null) ? ChartDataLoader.GetDoubleValue(30) : label.connectingLineStyle.length);
            this.connectingLineLength2 = ((label.connectingLineStyle == null) ? ChartDataLoader.GetDoubleValue(30) : label.connectingLineStyle.length2);
            this.chartView = chartView;
            this.center = chartView._getCenter();
            this.radius = GetMinRadius(chartView);
            this.hideOverlap = label.hideOverlap;
        }

        /// <summary>
        /// Right-side test used for both line direction and side grouping; a point slightly left of
        /// center, within a fixed threshold, still counts as right.
        /// </summary>
        private bool IsOnRightThanCenter(IPoint point)
        {
            return (point.X >= center.X) || (center.X - point.X < ChartDataLoader.GetDoubleValue(52));
        }

        /// <summary>
        /// With a point space policy, the radius of the first point view is used. Otherwise the
        /// result is the largest radius among donut bar point views, and 0 when there are none.
        /// </summary>
        private double GetMinRadius(IBarSeriesView chartView)
        {
            var extraRadius = 0D;
            if (chartView._getPointSpacePolicy() != null)
            {
                extraRadius = (chartView._getCartesianPointViews().Get(0) as IDonutBarPointView)._getRadius();
            }
            else
            {
                foreach (var pointView in chartView._getCartesianPointViews())
                {
                    if (pointView is IDonutBarPointView)
                    {
                        var pointView2 = pointView as IDonutBarPointView;
                        extraRadius = Math.Max(extraRadius, pointView2._getRadius());
                    }
                }
            }
            return extraRadius;
        }

        /// <summary>
        /// The steps must run in this order: line points must exist before the per-side correction
        /// reads them, and overlap flags are reset before hiding is re-evaluated. Without a center
        /// nothing is laid out and label positions stay as they were.
        /// </summary>
        public void _layoutDataLabelViewList(IRenderSurface chart, List<ILabelView> dataLabelViewList, IRenderState area)
        {
            if (this.center == null)
                return;
            var list = GetPieDataLabelViewListFrom(dataLabelViewList);
            ClearOverlap(list);
            list = FilterViewsWithPointView(chart, area, list);
            CorrectDataLabelViews(chart, area, list);
            if (this.hideOverlap)
                HideOverlappedViews(list);
        }

        /// <summary>
        /// Only radial bar label views are kept; every other label view in the input is ignored by
        /// this layout.
        /// </summary>
        private List<IRadialBarPointView> GetPieDataLabelViewListFrom(List<ILabelView> dataLabelViewList)
        {
            List<IRadialBarPointView> list = new List<IRadialBarPointView>();
            foreach (ILabelView chartElement in dataLabelViewList)
            {
                if (chartElement is IRadialBarPointView)
                    list.Push<IRadialBarPointView>(chartElement as IRadialBarPointView);
            }
            return list;
        }

        private void ClearOverlap(List<IRadialBarPointView> list)
        {
            foreach (IRadialBarPointView pieDataLabelView in list)
                pieDataLabelView._setOverlap(false);
        }

        /// <summary>
        /// Labels whose point view is null are dropped here, so no later step sees them or changes
        /// their lines.
        /// </summary>
        private List<IRadialBarPointView> FilterViewsWithPointView(IRenderSurface chart, IRenderState area, List<IRadialBarPointView> dataLabelViewList)
        {
            List<IRadialBarPointView> list = new List<IRadialBarPointView>();
            foreach (IRadialBarPointView dataLabelView in dataLabelViewList)
            {
                IDonutBarPointView basePointView = dataLabelView._radialBarPointView();
                if (basePointView != null)
                {
                    list.Push<IRadialBarPointView>(dataLabelView);
                    CalculateLinePoints(dataLabelView, basePointView);
                    RefreshDataLabelViewRectangle(chart, area, dataLabelView);
                }
            }
            return list;
        }

        /// <summary>
        /// Angles go straight to Math.Cos and Math.Sin, so they are in radians.
        /// </summary>
        private void CalculateLinePoints(IRadialBarPointView dataLabelView, IDonutBarPointView basePointView)
        {
            ISectorShape shape = basePointView._calculateDonutShapeInfo(basePointView._getCenter().X, basePointView._getCenter().Y, basePointView._getRadius(), basePointView._getInnerRadius(), basePointView._getStartAngle(), basePointView._getSweep());
            IPoint shapeCenter = shape.center;
            // The line is anchored at the middle of the sector's sweep.
            double angle = shape.startAngle + shape.sweepAngle / 2.0;
            double shapeRadius = shape.radius;
            Point2D startPoint = new Point2D(shapeCenter.X + Math.Cos(angle) * shapeRadius, shapeCenter.Y + Math.Sin(angle) * shapeRadius);
            // Worked example: center (100,100), radius 50, segment length 30, angle 0 puts the
            // middle point at (180,100).
            Point2D middlePoint = new Point2D(center.X + Math.Cos(angle) * (radius + connectingLineLength), center.Y + Math.Sin(angle) * (radius + connectingLineLength));
            // The last segment runs horizontally away from the chart; with a second length of 30,
            // the example above ends at (210,100).
            Point2D endPoint = IsOnRightThanCenter(startPoint)
                ? new Point2D(middlePoint.X + connectingLineLength2, middlePoint.Y)
                : new Point2D(middlePoint.X - connectingLineLength2, middlePoint.Y);
            dataLabelView.linePoints = new List<IPoint> { startPoint, middlePoint, endPoint };
        }

        /// <summary>
        /// The label is refreshed first so its size is current before the rectangle is placed.
        /// </summary>
        private void RefreshDataLabelViewRectangle(IRenderSurface chart, IRenderState area, IRadialBarPointView dataLabelView)
        {
            dataLabelView._refresh(chart);
            // The rectangle is placed only when the line has exactly three points. It sits outside
            // the end point, on the label's side, and is vertically centred on it.
            if (dataLabelView.linePoints != null && dataLabelView.linePoints.Count == 3)
            {
                IRectangle rectangle = dataLabelView._getRectangle();
                ISize size = dataLabelView._getSize();
                if (IsOnRightThanCenter(dataLabelView.linePoints.Get(0)))
                    rectangle.Left = dataLabelView.linePoints.Get(2).X;
                else
                    rectangle.Left = dataLabelView.linePoints.Get(2).X - size.width;
                rectangle.Top = dataLabelView.linePoints.Get(2).Y - size.height / 2.0;
                rectangle.width = size.width;
                rectangle.height = size.height;
            }
        }

        /// <summary>
        /// If even the tallest label is at least as tall as the chart view, no stacking can fit it,
        /// so positions are left as computed.
        /// </summary>
        private void CorrectDataLabelViews(IRenderSurface chart, IRenderState area, List<IRadialBarPointView> dataLabelViewList)
        {
            double maxHeight = 0;
            foreach (var dataLabelView in dataLabelViewList)
                maxHeight = Math.Max(dataLabelView._getSize().height, maxHeight);
            if (maxHeight >= chartView._rectangle().height)
            {
                return;
            }

            // Each side is stacked on its own, because left and right labels do not compete for
            // vertical space.
            var viewsOnLeftSide = new List<IRadialBarPointView>();
            var viewsOnRightSide = new List<IRadialBarPointView>();
            foreach (var dataLabelView in dataLabelViewList)
            {
                if (IsOnRightThanCenter(dataLabelView.linePoints.Get(0)))
                {
                    viewsOnRightSide.Push<IRadialBarPointView>(dataLabelView);
                }
                else
                {
                    viewsOnLeftSide.Push<IRadialBarPointView>(dataLabelView);
                }
            }

            CorrectViewPositions(chart, area, viewsOnRightSide);
            CorrectViewPositions(chart, area, viewsOnLeftSide);
        }

        /// <summary>
        /// All labels in the list are on one side, so the first one's start point decides the side
        /// for the whole list.
        /// </summary>
        private void CorrectViewPositions(IRenderSurface chart, IRenderState area, List<IRadialBarPointView> dataLabelViewList)
        {
            if (dataLabelViewList.Count == 0)
                return;
            var isOnRightSide = IsOnRightThanCenter(dataLabelViewList.Get(0).linePoints.Get(0));
            // Sorting by the middle point's Y orders labels from top to bottom, which the stacking
            // below relies on.
            dataLabelViewList.Sort((a, b) => a.linePoints.Get(1).Y - b.linePoints.Get(1).Y);
            double y4 = chartView._rectangle().Top;
            var extraHeight = 0.0;
            // First pass: walking down from the chart view's top, each label that starts above the
            // previous bottom is pushed down to it. extraHeight adds up how far labels were
            // pushed.
            for (var i = 0; i < dataLabelViewList.Count; i++)
            {
                var rectangle = dataLabelViewList.Get(i)._getRectangle();
                if (rectangle.Top < y4)
                {
                    extraHeight += (y4 - rectangle.Top);
                    rectangle.Top = y4;
                }
                y4 = rectangle.bottom;
            }
            // A positive value is how far the stack overflows the chart view's bottom.
            double totalHeight = dataLabelViewList.Get(dataLabelViewList.Count - 1)._getRectangle().bottom - chartView._rectangle().bottom;
            if (totalHeight > 0)
            {
                var totalBlankHeight = 0.0;
                var heightLosses = new List<double>();
                // Free space is collected as the gap above the first label plus each gap between
                // neighbours, using 0 where labels touch, giving one entry per label.
                var delta = dataLabelViewList.Get(0)._getRectangle().Top - chartView._rectangle().Top;
                heightLosses.Push(delta);
                totalBlankHeight += delta;
                for (var i = 0; i < dataLabelViewList.Count - 1; i++)
                {
                    var rectangle = dataLabelViewList.Get(i)._getRectangle();
                    var rectangle2 = dataLabelViewList.Get(i + 1)._getRectangle();
                    if (rectangle2.Top > rectangle.bottom)
                    {
                        var blankHeight = rectangle2.Top - rectangle.bottom;
                        heightLosses.Push(blankHeight);
                        totalBlankHeight += blankHeight;
                    }
                    else heightLosses.Push(0.0);
                }
                // If the gaps can absorb the overflow, each gap shrinks by the same ratio. For
                // example, an overflow of 20 with 80 of gaps gives a rate of 0.75, removing
                // exactly 20.
                if (totalBlankHeight > 0 && totalHeight <= totalBlankHeight)
                {
                    var heightRate = 1.0 - (totalHeight / totalBlankHeight);
                    var top = chartView._rectangle().Top;
                    for (var i = 0; i < dataLabelViewList.Count; i++)
                    {
                        dataLabelViewList.Get(i)._getRectangle().Top = top + heightLosses.Get(i) * heightRate;
                        top = dataLabelViewList.Get(i)._getRectangle().bottom;
                    }
                }
                else
                {
                    // Otherwise all gaps are dropped, and each label after the first overlaps its
                    // predecessor by an equal share of the remaining overflow, starting from the
                    // chart view's top.
                    var t = (totalHeight - totalBlankHeight) / (dataLabelViewList.Count - 1);
                    dataLabelViewList.Get(0)._getRectangle().Top = chartView._rectangle().Top;
                    for (var i = 1; i < dataLabelViewList.Count; i++)
                    {
                        dataLabelViewList.Get(i)._getRectangle().Top = dataLabelViewList.Get(i - 1)._getRectangle().bottom - t;
                    }
                }
            }
            // Re-anchor each line to its moved rectangle: the end point goes to the rectangle's
            // inner edge at mid-height. The middle point keeps its horizontal offset and takes the
            // same Y, so the last segment stays horizontal.
            foreach (var pieDataLabelView in dataLabelViewList)
            {
                var rectangle = pieDataLabelView._getRectangle();
                // Signed offset, negative on the left side, so it is preserved in either
                // direction.
                var lineLength = pieDataLabelView.linePoints.Get(2).X - pieDataLabelView.linePoints.Get(1).X;
                if (isOnRightSide)
                    pieDataLabelView.linePoints.Get(2).X = rectangle.Left;
                else
                    pieDataLabelView.linePoints.Get(2).X = rectangle.right;
                pieDataLabelView.linePoints.Get(2).Y = rectangle.Top + rectangle.height / 2.0;
                pieDataLabelView.linePoints.Get(1).X = pieDataLabelView.linePoints.Get(2).X - lineLength;
                pieDataLabelView.linePoints.Get(1).Y = pieDataLabelView.linePoints.Get(2).Y;
            }
            // Lines are only reshaped when the first pass actually pushed a label. Labels above
            // and below the center are handled separately.
            if (extraHeight > 0.0)
            {
                var dataLabelViewList1 = new List<IRadialBarPointView>();
                var dataLabelViewList2 = new List<IRadialBarPointView>();
                foreach (IRadialBarPointView dataLabelView in dataLabelViewList)
                {
                    if (dataLabelView.linePoints.Get(1).Y < this.center.Y)
                        dataLabelViewList1.Push<IRadialBarPointView>(dataLabelView);
                    else
                        dataLabelViewList2.Push<IRadialBarPointView>(dataLabelView);
                }
                this.CorrectDataLabelViewPosition(dataLabelViewList1);
                this.CorrectDataLabelViewPosition(dataLabelViewList2);
            }
            // Final placement rebuilds each rectangle from its end point. This replaces the
            // side-agnostic Left written by CorrectDataLabelViewPosition.
            foreach (IRadialBarPointView dataLabelView in dataLabelViewList)
            {
                if (isOnRightSide)
                    dataLabelView._getRectangle().Left = dataLabelView.linePoints.Get(2).X;
                else
                    dataLabelView._getRectangle().Left = dataLabelView.linePoints.Get(2).X - dataLabelView._getRectangle().width;
                dataLabelView._getRectangle().Top = dataLabelView.linePoints.Get(2).Y - dataLabelView._getRectangle().height / 2.0;
            }
        }

        /// <summary>
        /// Moves middle points onto an ellipse around the center so that shifted labels fan out
        /// smoothly instead of keeping their old X. The list arrives sorted top to bottom.
        /// </summary>
        private void CorrectDataLabelViewPosition(List<IRadialBarPointView> dataLabelViewList)
        {
            if (dataLabelViewList.Count == 0)
                return;
            var firstLinePoint = dataLabelViewList.Get(0).linePoints.Get(1);
            var lastLinePoint = dataLabelViewList.Get(dataLabelViewList.Count - 1).linePoints.Get(1);
            var isAboveCenter = dataLabelViewList.Get(0).linePoints.Get(1).Y < center.Y;
            bool isOnRightSide = this.IsOnRightThanCenter(dataLabelViewList.Get(0).linePoints.Get(0));
            // Horizontal semi-axis of the ellipse: the circle the middle points were first placed
            // on.
            var lineRadius = this.radius + this.connectingLineLength;

            // Vertical semi-axis: the larger of lineRadius and the outermost label's distance from
            // the center (the top label above, the bottom label below).
            var minLineHeight = isAboveCenter ? Math.Max(center.Y - firstLinePoint.Y, lineRadius) : Math.Max(lastLinePoint.Y - center.Y, lineRadius);

            // Clamping to the outermost label keeps every vertical distance within the semi-axis,
            // so the square root below never gets a negative argument.
            if (isAboveCenter)
            {
                var top = firstLinePoint.Y;
                for (int i = 0; i < dataLabelViewList.Count; i++)
                {
                    if (dataLabelViewList.Get(i).linePoints.Get(1).Y < top)
                        dataLabelViewList.Get(i).linePoints.Get(1).Y = top;
                }
            }
            else
            {
                var bottom = lastLinePoint.Y;
                for (int i = 0; i < dataLabelViewList.Count; i++)
                {
                    if (dataLabelViewList.Get(i).linePoints.Get(1).Y > bottom)
                        dataLabelViewList.Get(i).linePoints.Get(1).Y = bottom;
                }
            }

            for (var i = 0; i < dataLabelViewList.Count; i++)
            {
                var dataLabelView = dataLabelViewList.Get(i);
                var num = center.Y - dataLabelView.linePoints.Get(1).Y;
                // Ellipse X offset. For example, lineRadius 80, semi-axis 100 and a vertical
                // distance of 60 give 80·sqrt(1−0.36) = 64.
                var position = Math.Sqrt((1.0 - num * num / (minLineHeight * minLineHeight)) * lineRadius * lineRadius);
                var lineLength = dataLabelView.linePoints.Get(2).X - dataLabelView.linePoints.Get(1).X;
                if (isOnRightSide)
                    dataLabelView.linePoints.Get(1).X = center.X + position;
                else
                    dataLabelView.linePoints.Get(1).X = center.X - position;
                // The outermost label is kept from folding inward past its start point, so its
                // first segment does not point back across the bar.
                if (isAboveCenter ? i == 0 : i == dataLabelViewList.Count - 1)
                {
                    if (isOnRightSide && dataLabelView.linePoints.Get(1).X < dataLabelView.linePoints.Get(0).X)
                        dataLabelView.linePoints.Get(1).X = dataLabelView.linePoints.Get(0).X;
                    else if (!isOnRightSide && dataLabelView.linePoints.Get(1).X > dataLabelView.linePoints.Get(0).X)
                        dataLabelView.linePoints.Get(1).X = dataLabelView.linePoints.Get(0).X;
                }
                // The end point keeps the original signed last-segment length relative to the
                // moved middle point.
                dataLabelView.linePoints.Get(2).X = dataLabelView.linePoints.Get(1).X + lineLength;
                dataLabelView._getRectangle().Left = dataLabelView.linePoints.Get(2).X;
            }
        }

        /// <summary>
        /// Greedy pass in list order: each label not already hidden marks every later label whose
        /// rectangle intersects it, so earlier labels win.
        /// </summary>
        private void HideOverlappedViews(List<IRadialBarPointView> dataLabelViewList)
        {
            for (var i = 0; i < dataLabelViewList.Count; i++)
            {
                if (dataLabelViewList.Get(i)._getOverlap())
                    continue;
                for (var j = i + 1; j < dataLabelViewList.Count; j++)
                {
                    if (!dataLabelViewList.Get(j)._getOverlap() && dataLabelViewList.Get(i)._getRectangle().intersectsWith(dataLabelViewList.Get(j)._getRectangle()))
                        dataLabelViewList.Get(j)._setOverlap(true);
                }
            }
        }
    }
}
