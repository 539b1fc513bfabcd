/*
 * Repositions chart data labels on a Cartesian plot so they stop overlapping each other, axis
 * labels and point symbols. Init must run first: it stores the labels and their starting
 * positions, and it clears the cached plot rectangle. Each _layout call first pushes labels off
 * the axis lines. It then sorts label indices into ones that fit where they are and ones that
 * collide. Each colliding label is moved to the nearest free spot found by stepping along one axis
 * in both directions. Last, it turns connecting lines on for labels whose position changed.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Implements IRenderLayouter; the render pass calls _layout with a callback that runs once
    /// layout is finished or skipped.
    /// </summary>
    internal class PointLabelLayout3 : IRenderLayouter
    {
        /// <summary>
        /// Held as IPlotViewBase but cast back to ICartesianPlotView in _layout, so the
        /// constructor's parameter type is what guarantees the cast succeeds.
        /// </summary>
        private readonly IPlotViewBase plotView;
        private List<ConnectingLineLabel> labels;
        /// <summary>
        /// Label positions as they were at Init, before any axis shift or search move;
        /// UpdateConnectingLines compares against these.
        /// </summary>
        private List<IPoint> originalPositions;

        private readonly IDataLabelLayout layoutOption;
        /// <summary>
        /// Taken from the render state at Init; it is the only boundary the search loop checks
        /// labels against.
        /// </summary>
        private IRectangle innerPlotAreaRect;
        /// <summary>
        /// Plot rectangle seen by the last completed layout; null means the next _layout call must
        /// do the work.
        /// </summary>
        private IRectangle lastPlotRect;

        public PointLabelLayout3(ICartesianPlotView plot, IDataLabelLayout layout)
        {
            plotView = plot;
            layoutOption = layout;
        }

        public void Init(List<ConnectingLineLabel> items, IRenderState state)
        {
            labels = items;
            // Positions are captured here rather than in _layout, so a later _layout still
            // compares against the first positions even after labels have moved.
            originalPositions = ArrayExtensions.Map(items, label => label.position);
            innerPlotAreaRect = state._innerPlotAreaRect;
            // Resetting the cache forces the next _layout to run even if the plot rectangle has
            // not changed.
            lastPlotRect = null;
        }

        public void _layout(ClickHandler done, IRenderState state)
        {
            var plot = plotView as ICartesianPlotView;
            // Skips the whole pass when the plot area is the same as last time, but still calls
            // done so the caller is not left waiting.
            if (lastPlotRect != null)
            {
                if (lastPlotRect.equalsWith(plot._rectangle()))
                {
                    done();
                    return;
                }
            }

            lastPlotRect = plot._rectangle();

            var bounds = innerPlotAreaRect;

            var items = labels;
            // Axis shifts are applied to the labels themselves before the bounding rectangles
            // below are read, so the rectangles the search treats as original already include
            // these shifts.
            MoveOffAxes(plot, items);
            // Bounding rectangles of visible symbol points, which non-inside labels must not
            // cover.
            var pointRects = CollectPointRectangles(plot);

            var axisShapes = new List<RotatedShape>();
            var axisLabels = state._axisLabels;
            if (axisLabels != null)
                foreach (var axisLabel in axisLabels)
                    ArrayExtensions.Push(axisShapes, new[] {axisLabel});

            // Index lists come back as doubles: element 0 holds colliding labels and element 1
            // holds labels that already fit.
            var groups = SplitOverlapping(items, axisShapes, pointRects);

            var overlapping = ArrayExtensions.Get(groups, 0);
            var placed = ArrayExtensions.Get(groups, 1);

            // With swapped axes the search runs horizontally and the bounds check looks at left
            // and right; otherwise both are vertical.
            var swapped = plot._isSwapedAxes();
            var rects = ArrayExtensions.Map(items, label => label._getBoundingRectangle());
            // Copies are kept so the search can return each rectangle to its start and measure
            // distances from it.
            var originals = ArrayExtensions.Map(rects, rect => rect != null ? rect.clone() : null);

            foreach (var index in overlapping)
            {
                var label = ArrayExtensions.Get(items, index);
                var rect = ArrayExtensions.Get(rects, index);
                if (rect != null)
                {
                    var direction = Vector2D2.vertical();
                    if (swapped) direction = Vector2D2.horizon();

                    // The search starts on the side away from the far end of the value axis,
                    // flipped when yAxisFarDirection is negative.
                    if (AxisPlacementHelper.yAxisFarDirection(label._pointView()) < 0) direction = direction.reverse();

                    // Each pass moves the rectangle a further 36 pixels from where it is now, so
                    // candidates lie at 36, 72, 108 and so on from the start until the bounds stop
                    // the search.
                    var step = 36d;
                    var turned = false;
                    IPoint firstFound = null, secondFound = null;

                    // At most two candidates are found, one in each direction. The loop ends when
                    // a spot is found after turning, or when the bounds are hit after turning.
                    for (;;)
                    {
                        Offset(rect, direction.X * step, direction.Y * step);

                        if (IsOutOfBounds(rect, bounds, swapped))
                        {
                            // Leaving the bounds sends the rectangle back to its start before the
                            // direction reverses, so the second sweep begins from the start again.
                            Offset(rect, ArrayExtensions.Get(originals, index).center.X - rect.center.X, ArrayExtensions.Get(originals, index).center.Y - rect.center.Y);

                            if (turned) break;

                            turned = true;
                            direction = direction.reverse();
                        }

                        // The collision checks also run on the pass that just hit the bounds, with
                        // the rectangle back at its starting point.
                        var collides = false;
                        foreach (var other in placed)
                            if (ArrayExtensions.Get(rects, other).intersectsWith(rect))
                            {
                                collides = true;
                                break;
                            }

                        if (axisShapes != null)
                        {
                            if (!collides)
                            {
                                // The rectangle is turned into a shape so it can be tested against
                                // rotated axis label shapes.
                                var shape = RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(rect);
                                foreach (var axisShape in axisShapes)
                                    if (GeometryUtils._whetherIntersect(axisShape, shape))
                                    {
                                        collides = true;
                                        break;
                                    }

                                if (pointRects != null)
                                {
                                    if (!collides)
                                    {
                                        // Labels placed inside their point are allowed to cover
                                        // point symbols.
                                        if (!IsInsidePlacement(label))
                                            foreach (var pointRect in pointRects)
                                                if (rect.intersectsWith(pointRect))
                                                {
                                                    collides = true;
                                                    break;
                                                }
                                    }
                                }

                                if (collides)
                                {
                                    // A collision may still be cleared by pushing the rectangle
                                    // off an axis line. The shifted spot is kept only if it clears
                                    // every axis label shape, and only axis label shapes are
                                    // rechecked. Otherwise the shift is undone.
                                    var axisOffset = GetAxisOverlapOffset(plot, rect);
                                    if (axisOffset != null)
                                    {
                                        Offset(rect, ArrayExtensions.Get(axisOffset, 0), ArrayExtensions.Get(axisOffset, 1));

                                        var movedShape = RotatedShapeBuilder._defaultShapeBuilder._BuildRectangleShapeFromRect(rect);

                                        collides = ArrayExtensions.AnyMatch(axisShapes, candidate => GeometryUtils._whetherIntersect(candidate, movedShape));

                                        if (collides) Offset(rect, -ArrayExtensions.Get(axisOffset, 0), -ArrayExtensions.Get(axisOffset, 1));
                                    }
                                }
                            }
                        }

                        if (!collides)
                        {
                            var center = rect.center;

                            // The free centre is recorded, and the rectangle goes back to its
                            // start so the search in the other direction measures from the same
                            // origin.
                            Offset(rect, ArrayExtensions.Get(originals, index).center.X - center.X, ArrayExtensions.Get(originals, index).center.Y - center.Y);

                            // A free spot found after turning (by the bounds or by an earlier
                            // find) is the second candidate and ends the search.
                            if (turned)
                            {
                                secondFound = center;
                                break;
                            }

                            firstFound = center;
                            turned = true;
                            direction = direction.reverse();
                        }
                    }

                    // The label joins the placed set even if no spot was found. Later labels then
                    // avoid its rectangle, whether it moved or not.
                    ArrayExtensions.Push(placed, new[] {index});

                    if (firstFound == null && secondFound == null)
                        continue;

                    var useFirst = true;
                    // The candidate closer to the original centre wins by squared distance, and a
                    // tie goes to the first. Example: from a start centre at (50,100), a first
                    // spot at (50,136) gives 1296 and a second at (50,28) gives 5184, so the first
                    // is used.
                    if (firstFound != null && secondFound != null)
                        useFirst = GeometryUtils.DisPointToPointSquare(firstFound, ArrayExtensions.Get(originals, index).center) <= GeometryUtils.DisPointToPointSquare(secondFound, ArrayExtensions.Get(originals, index).center);
                    else useFirst = firstFound != null;

                    if (useFirst) Offset(rect, firstFound.X - rect.center.X, firstFound.Y - rect.center.Y);
                    else Offset(rect, secondFound.X - rect.center.X, secondFound.Y - rect.center.Y);
                }
            }

            // Only rectangles were moved during the search, so each label is now translated by its
            // rectangle's net centre shift. Labels that were never moved get a zero shift.
            for (var index = 0; index < items.Count; index++)
            {
                var moved = ArrayExtensions.Get(rects, index);
                var original = ArrayExtensions.Get(originals, index);
                if (moved != null)
                    ArrayExtensions.Get(items, index)._translate(moved.center.X - original.center.X, moved.center.Y - original.center.Y);
            }

            // Runs after every translation so the comparison with the Init positions sees the
            // final positions.
            UpdateConnectingLines(items);

            done();
        }

        /// <summary>
        /// Only Left and Top change, and callers read rect.center right after, so they rely on
        /// center following these two values.
        /// </summary>
        private void Offset(IRectangle rect, double dx, double dy)
        {
            rect.Left += dx;
            rect.Top += dy;
        }

        /// <summary>
        /// Only the extent along the search axis is tested, so a label can sit outside the bounds
        /// on the other axis without stopping the search.
        /// </summary>
        private bool IsOutOfBounds(IRectangle rect, IRectangle bounds, bool swapped)
        {
            if (swapped)
            {
                if (rect.Left < bounds.Left || rect.right > bounds.right)
                    return true;
            }
            else
            {
                if (rect.Top < bounds.Top || rect.bottom > bounds.bottom)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Walks groups, then series, then points, passing each level's state down. Only visible
        /// points that are ISymbolPointView are collected.
        /// </summary>
        private List<IRectangle> CollectPointRectangles(ICartesianPlotView plot)
        {
            var rects = new List<IRectangle>();

            plot._traverseCartesianGroupView<IEventState>(
                (groupView, groupState) =>
                {
                    groupView._traverseCartesianSeriesView<IEventState>(
                        (seriesView, seriesState) =>
                        {
                            seriesView._traverseCartesianPointView<IEventState>(
                                (pointView, pointState) =>
                                {
                                    if (pointView._isVisible())
                                        if (pointView is ISymbolPointView)
                                            ArrayExtensions.Push(rects, new[]{pointView._getRectangle()});
                                },
                                seriesState);
                        },
                        groupState);
                },
                null);

            return rects;
        }

        /// <summary>
        /// Only when connectingLineType is 1: each label's line is hidden and then shown again if
        /// its position differs from the one stored at Init. With any other type the flags are left
        /// alone.
        /// </summary>
        private void UpdateConnectingLines(List<ConnectingLineLabel> items)
        {
            if ((int) layoutOption.connectingLineType == 1)
                for (var index = 0; index < items.Count; index++)
                {
                    ArrayExtensions.Get(items, index).showConnectingLine = false;
                    var position = ArrayExtensions.Get(items, index).position;
                    if (position != null)
                        if (!position.equalsWith(ArrayExtensions.Get(originalPositions, index)))
                        {
                            ArrayExtensions.Get(items, index).showConnectingLine = true;
                        }
                }
        }

        /// <summary>
        /// True when option.position is 1, or when both xPlacement and yPlacement are 1. These
        /// labels skip the point symbol checks.
        /// </summary>
        private bool IsInsidePlacement(ConnectingLineLabel label)
        {
            if ((int) label.option.position == 1)
                return true;

            if ((int) label.option.xPlacement == 1)
                if ((int) label.option.yPlacement == 1)
                    return true;

            return false;
        }

        /// <summary>
        /// Returns [dx, dy], which moves rect just clear of the horizontal axis band (or the
        /// vertical band when swapped). Returns null when rect is null, does not touch the band, or
        /// the shift works out to zero.
        /// </summary>
        private List<double> GetAxisOverlapOffset(ICartesianPlotView plot, IRectangle rect)
        {
            var horizontalRect = plot._horizontalAxisView()._rectangle();

            var verticalRect = plot._verticalAxisView()._rectangle();
            var plotRect = plot._rectangle();
            var swapped = plot._isSwapedAxes();

            if (rect != null)
            {
                var dx = 0d;
                var dy = 0d;

                if (!swapped)
                {
                    // An axis position value of 3 is treated as the far side.
                    var isFar = (int) plot._horizontalAxisView().position == 3;
                    if (rect.intersectsWith(horizontalRect))
                    {
                        var moveDown = true;
                        // When the axis band sits flush with the plot edge, the label is pushed
                        // away from the plot interior. Otherwise the label centre's side of the
                        // band edge decides the direction.
                        if (isFar && PixelRoundComparer._numberPixelRoundEqualityComparer._equalsWith(horizontalRect.bottom, plotRect.Top))
                            moveDown = true;
                        else if (!isFar && PixelRoundComparer._numberPixelRoundEqualityComparer._equalsWith(horizontalRect.Top, plotRect.bottom))
                            moveDown = false;
                        else
                        {
                            var edge = isFar ? horizontalRect.bottom : horizontalRect.Top;
                            moveDown = rect.center.Y > edge;
                        }

                        // Example: band Top 300, bottom 320, and rect Top 310, bottom 330. Moving
                        // down gives dy = 10 (the top lands at 320). Moving up gives dy = -30 (the
                        // bottom lands at 300).
                        if (moveDown)
                            dy = horizontalRect.bottom - rect.Top;
                        else dy = horizontalRect.Top - rect.bottom;
                    }
                }
                else
                {
                    var isFar = (int) plot._verticalAxisView().position == 3;
                    if (rect.intersectsWith(verticalRect))
                    {
                        var moveRight = true;
                        if (isFar && PixelRoundComparer._numberPixelRoundEqualityComparer._equalsWith(verticalRect.Left, plotRect.right))
                            moveRight = false;
                        else if (!isFar && PixelRoundComparer._numberPixelRoundEqualityComparer._equalsWith(verticalRect.right, plotRect.Left))
                            moveRight = true;
                        else
                        {
                            var edge = isFar ? verticalRect.Left : verticalRect.right;
                            // A centre exactly on the edge moves right, while the horizontal case
                            // above needs strictly greater Y to move down.
                            moveRight = rect.center.X >= edge;
                        }

                        if (moveRight)
                            dx = verticalRect.right - rect.Left;
                        else dx = verticalRect.Left - rect.right;
                    }
                }

                if (dx != 0 || dy != 0)
                    return new List<double>{dx, dy};
            }
            return null;
        }

        /// <summary>
        /// Translates each label clear of the axis line it overlaps, before any collision checks
        /// run.
        /// </summary>
        private void MoveOffAxes(ICartesianPlotView plot, List<ConnectingLineLabel> items)
        {
            foreach (var label in items)
            {
                var rect = label._getBoundingRectangle();

                var offset = GetAxisOverlapOffset(plot, rect);
                if (offset != null) label._translate(ArrayExtensions.Get(offset, 0), ArrayExtensions.Get(offset, 1));
            }
        }

        /// <summary>
        /// Labels are checked in list order against the ones already accepted, so an earlier label
        /// keeps its spot and a later one that overlaps it is marked colliding.
        /// </summary>
        private List<List<double>> SplitOverlapping(
            List<ConnectingLineLabel> items,
            List<RotatedShape> axisShapes,
            List<IRectangle> pointRects)
        {
            var overlapping = new List<double>();
            var placed = new List<double>();

            for (var index = 0; index < items.Count; index++)
            {
                var collides = false;
                var shape = ArrayExtensions.Get(items, index)._rectangleShape();
                // Labels with no shape go into neither list, so the search never moves them.
                if (shape != null)
                {
                    var rect = ArrayExtensions.Get(items, index)._getBoundingRectangle();

                    // Overlap between labels is checked with the rotated shapes. The point symbol
                    // check further down uses the axis-aligned bounding rectangle.
                    foreach (var other in placed)
                        if (GeometryUtils._whetherIntersect(ArrayExtensions.Get(items, other)._rectangleShape(), shape))
                        {
                            collides = true;
                            break;
                        }

                    if (axisShapes != null)
                        foreach (var axisShape in axisShapes)
                            if (GeometryUtils._whetherIntersect(axisShape, shape))
                            {
                                collides = true;
                                break;
                            }

                    if (!collides)
                        if (pointRects != null)
                        {
                            if (!IsInsidePlacement(ArrayExtensions.Get(items, index)))
                                foreach (var pointRect in pointRects)
                                    if (rect.intersectsWith(pointRect))
                                    {
                                        collides = true;
                                        break;
                                    }
                        }

                    if (!collides)
                        ArrayExtensions.Push(placed, new double[] {index});
                    else ArrayExtensions.Push(overlapping, new double[] {index});
                }
            }

            return new List<List<double>>{overlapping, placed};
        }
    }
}
