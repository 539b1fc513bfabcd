/*
 * Lays out the data labels of a radial slice series. Labels are sorted by slice sweep and each is
 * placed against those already placed. Labels matching one position code are then ordered by slice
 * start angle and treated as a ring: GroupLabels splits the ring into runs of touching labels, and
 * ArrangeGroups spreads each run outward from a middle label through ShiftGroup and TryShiftLabel,
 * repeating for a loaded number of passes. RestorePositions rolls every label back to the snapshot
 * taken at the start of the current pass when a non-forced shift cannot stay inside the plot.
 * Leader lines are computed last, and every label's final shape is written to its view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.ActiveReports.Core.Data.DataEngine;
    using System.Collections.Generic;
    using GrapeCity.ActiveReports.Core.Data.ExpressionInfo;

    internal class PieLabelLayout<TSeries> : PieLabelLayout3<TSeries> where TSeries : IBarSeriesView
    {
        /// <summary>
        /// Plot rectangle captured once from the series; it is the early-exit size test, the area
        /// labels must stay inside, and the center that shift directions are measured from.
        /// </summary>
        private readonly IRectangle plotBounds;

        public PieLabelLayout(TSeries series) : base(series)
        {
            plotBounds = series._rectangle();
        }

        /// <summary>
        /// Runs in three phases: initial smart placement, iterative de-overlapping of the filtered
        /// labels, then leader lines and applying shapes to views.
        /// </summary>
        public override void _layoutDataLabelViewList(IRenderSurface engine, List<ILabelView> labelViews, IRenderState state)
        {
            // Descending sweep order means larger slices are placed first and claim their spots
            // before smaller ones.
            labelViews = ArrayExtensions.Sort(labelViews, (ILabelView x, ILabelView y) => ((y as IPointLabelView)._getPointView() as IDonutBarPointView)._getSweep() - ((x as IPointLabelView)._getPointView() as IDonutBarPointView)._getSweep());
            List<PieLabel> labels = new List<PieLabel>();
            foreach (var labelView in labelViews)
            {
                var label = CreateLabel(labelView);
                if (label != null)
                {
                    ArrayExtensions.Push(labels, new PieLabel[] { label });
                    // The list passed already contains this label plus every earlier one, so each
                    // placement can account for labels placed before it.
                    label._setSmartLabelPosition(engine, labels);
                }
            }
            // Only labels whose position code matches the loaded value are rearranged; sorting by
            // start angle makes neighbours in the list neighbours around the pie, which getNext
            // and getPrevious rely on.
            var outsideLabels = ArrayExtensions.Sort(ArrayExtensions.filter(labels, (PieLabel label) => (int)label._getLabelPosition() == ChartDataLoader.GetIntValue(14)), (PieLabel x, PieLabel y) => (x._dataLabelView()._getPointView() as IDonutBarPointView)._getStartAngle() - (y._dataLabelView()._getPointView() as IDonutBarPointView)._getStartAngle());
            // When the plot diagonal is at most 1, the method returns here, so ApplyLabels is not
            // reached and no label view is laid out.
            if (MathHelper.abs(MathHelper.sqrt(MathHelper.pow(plotBounds.width, ChartDataLoader.GetIntValue(3)) + MathHelper.pow(plotBounds.height, ChartDataLoader.GetIntValue(3)))) <= 1D)
            {
                return;
            }
            var groups = GroupLabels(outsideLabels);
            double iterations = ChartDataLoader.GetDoubleValue(27);
            // ArrangeGroups returns false only when there are too few labels; otherwise the loop
            // stops when the budget runs out, so with a positive whole budget N it calls
            // ArrangeGroups N + 1 times.
            while (ArrangeGroups(plotBounds, groups, outsideLabels) && iterations > 0D)
            {
                iterations -= 1D;
            }
            foreach (var label in outsideLabels)
            {
                // The leader line ends on the bounding-box edge facing the start point, and only
                // one coordinate moves off the label center. Example: box left 100, right 140,
                // center (120, 50) and start (80, 60) give end (100, 50).
                var startPoint = label._startPoint;
                double endX = label._getRotatedRectangle().center.X;
                double endY = label._getRotatedRectangle().center.Y;
                if (startPoint.X <= label._getRotatedRectangle().getBoundRectangle().Left)
                {
                    endX = label._getRotatedRectangle().getBoundRectangle().Left;
                }
                else if (startPoint.X >= label._getRotatedRectangle().getBoundRectangle().right)
                {
                    endX = label._getRotatedRectangle().getBoundRectangle().right;
                }
                else if (startPoint.Y <= label._getRotatedRectangle().getBoundRectangle().Top)
                {
                    endY = label._getRotatedRectangle().getBoundRectangle().Top;
                }
                else if (startPoint.Y >= label._getRotatedRectangle().getBoundRectangle().bottom)
                {
                    endY = label._getRotatedRectangle().getBoundRectangle().bottom;
                }
                IPoint endPoint = new Point2D(endX, endY);
                // A start point inside the box leaves the end at the center, and then no leader
                // line is assigned.
                if (!label._getRotatedRectangle().center.equalsWith(endPoint))
                {
                    label.linePoints = new List<IPoint>() { startPoint, endPoint };
                }
            }
            // Applies every placed label, not only the rearranged ones.
            ApplyLabels(engine, labels, state);
        }

        private IPoint GetCenter()
        {
            return plotBounds.center;
        }

        /// <summary>
        /// Walks labels in ring order and closes a group whenever a label does not intersect its
        /// successor. Example: A touches B, B misses C, C touches D, D touches A gives [A,B], then
        /// the trailing run [C,D] is merged in front to form [C,D,A,B]. A single label forms one
        /// group; an empty list gives no groups.
        /// </summary>
        private List<PieLabelGroup> GroupLabels(List<PieLabel> labels)
        {
            List<PieLabelGroup> groups = new List<PieLabelGroup>();
            double count = labels.Count;
            if (count > 1D)
            {
                List<PieLabel> current = new List<PieLabel>();
                for (int index = 0; index < count; index += 1)
                {
                    PieLabel label = ArrayExtensions.Get(labels, index);
                    ArrayExtensions.Push(current, new PieLabel[] { label });
                    // For the final label getNext wraps to the first one, so the check also covers
                    // the seam of the ring.
                    if (!GeometryUtils._whetherIntersect(label._getRotatedRectangle(), label.getNext(labels)._getRotatedRectangle()))
                    {
                        ArrayExtensions.Push(groups, new PieLabelGroup[] { new PieLabelGroup(current) });
                        current = new List<PieLabel>();
                    }
                }
                if (current.Count > 0)
                {
                    if (groups.Count > 0)
                    {
                        // The trailing run touches the first label across the wrap, so it is
                        // prepended to the first group rather than kept as its own group.
                        current = ArrayExtensions.concat(current, ArrayExtensions.Get(groups, 0).items());
                        ArrayExtensions.Set(groups, 0, new PieLabelGroup(current));
                    }
                    else
                    {
                        // No break was found anywhere in the ring, so every label belongs to one
                        // group.
                        return new List<PieLabelGroup>() { new PieLabelGroup(labels) };
                    }
                }
            }
            else if (count > 0D)
            {
                ArrayExtensions.Push(groups, new PieLabelGroup[] { new PieLabelGroup(labels) });
            }
            return groups;
        }

        /// <summary>
        /// One arranging pass: snapshot positions, spread each group around a middle label, then
        /// resolve overlaps between neighbouring groups. Returns true for every pass once enough
        /// labels exist.
        /// </summary>
        private bool ArrangeGroups(IRectangle area, List<PieLabelGroup> groups, List<PieLabel> labels)
        {
            // Below this count there is nothing to arrange, and the false result ends the caller's
            // loop.
            if (labels.Count < ChartDataLoader.GetIntValue(3))
            {
                return false;
            }
            PieLabel lastLabel = ArrayExtensions.Get(labels, labels.Count - 1);
            PieLabel current = lastLabel;
            // The do-while ends only when getNext walks back to the last label, so the list is
            // treated as a ring. The snapshot is what RestorePositions returns to, and it covers
            // every change made later in this pass.
            do
            {
                current._setPreviousRotatedRectangle(current._getRotatedRectangle().clone() as RotatedShape);
                current = current.getNext(labels);
            } while (current != lastLabel);
            foreach (var group in groups)
            {
                PieLabel first = ArrayExtensions.Get(group.items(), 0);
                PieLabel last = ArrayExtensions.Get(group.items(), group.items().Count - 1);
                current = first;
                double count = 1D;
                PieLabel middle = first;
                // Counts group members by walking the ring from first to last, which also works
                // for a group that was merged across the wrap.
                while (current != last)
                {
                    count += 1D;
                    current = current.getNext(labels);
                }
                // steps is count divided by a loaded divisor, rounded up when it does not divide
                // evenly. The middle label is steps − 1 hops after first, and hasRemainder records
                // the uneven case for ShiftGroup.
                var steps = MathHelper.floor(count / ChartDataLoader.GetDoubleValue(16));
                bool hasRemainder = count % ChartDataLoader.GetDoubleValue(16) != 0D;
                if (hasRemainder)
                {
                    steps += 1D;
                }
                if (steps > 1D)
                {
                    current = first;
                    while ((steps -= 1D) > 0D)
                    {
                        current = current.getNext(labels);
                    }
                    middle = current;
                }
                // A non-forced attempt that fails has already rolled back every label; the forced
                // retry then skips shifts that would leave the plot instead of aborting.
                if (!ShiftGroup(first, last, middle, hasRemainder, false, area, labels))
                {
                    //两边都没放下的情况
                    ShiftGroup(first, last, middle, hasRemainder, true, area, labels);
                }
            }
            // After each group is spread, a group that still overlaps a neighbour is shifted
            // together with it across their shared boundary, anchored on the boundary label.
            foreach (var group in groups)
            {
                var nextGroup = group.getNext(groups);
                if (group._isOverlapWith(nextGroup, true))
                {
                    var groupLast = ArrayExtensions.Get(group.items(), group.items().Count - 1);
                    PieLabel nextLast = ArrayExtensions.Get(nextGroup.items(), nextGroup.items().Count - 1);
                    PieLabel anchor = groupLast;
                    if (!ShiftGroup(groupLast, nextLast, anchor, true, false, area, labels))
                    {
                        ShiftGroup(groupLast, nextLast, anchor, true, true, area, labels);
                    }
                }
                var previousGroup = group.getPrevious(groups);
                if (group._isOverlapWith(previousGroup, false))
                {
                    var previousFirst = ArrayExtensions.Get(previousGroup.items(), 0);
                    PieLabel groupFirst = ArrayExtensions.Get(group.items(), 0);
                    PieLabel anchor = groupFirst;
                    if (!ShiftGroup(previousFirst, groupFirst, anchor, true, false, area, labels))
                    {
                        ShiftGroup(previousFirst, groupFirst, anchor, true, true, area, labels);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Spreads the labels from first to last outward from middle. The forward sweep handles the
        /// labels after middle, and the backward sweep handles those before it. Each label is
        /// pushed off every label between the sweep's start and itself. Returns false after
        /// restoring the snapshot on the first failure unless force is set.
        /// </summary>
        private bool ShiftGroup(PieLabel first, PieLabel last, PieLabel middle, bool hasMiddle, bool force, IRectangle area, List<PieLabel> labels)
        {
            // With hasMiddle, middle acts as the fixed pivot for both sweeps; otherwise middle
            // starts the backward sweep and only after is shifted forward at half distance.
            PieLabel before = hasMiddle ? middle.getPrevious(labels) : middle;
            PieLabel after = middle.getNext(labels);
            PieLabel current = after;
            while (current.getPrevious(labels) != last)
            {
                for (var other = after.getPrevious(labels); other != current; other = other.getNext(labels))
                {
                    // halve is passed only for the first label after middle, and only when there
                    // is no fixed middle.
                    if (TryShiftLabel(current, other, area, hasMiddle ? false : current == after, true) == false)
                    {
                        if (force == false)
                        {
                            RestorePositions(labels);
                            return false;
                        }
                    }
                }
                current = current.getNext(labels);
            }
            current = before;
            while (current.getNext(labels) != first)
            {
                // When before is middle itself, the obstacles start at after and walk back, so
                // both after and middle are considered.
                for (var other = before.getNext(labels); other != current; other = other.getPrevious(labels))
                {
                    if (TryShiftLabel(current, other, area, false, false) == false)
                    {
                        if (force == false)
                        {
                            RestorePositions(labels);
                            return false;
                        }
                    }
                }
                current = current.getPrevious(labels);
            }
            return true;
        }

        /// <summary>
        /// Moves label sideways around the pie, perpendicular to the line from the plot center to
        /// its start point, far enough to clear other. It reports true without moving when the two
        /// do not overlap, and false, also without moving, when the move would leave area.
        /// </summary>
        private bool TryShiftLabel(PieLabel label, PieLabel other, IRectangle area, bool halve, bool forward)
        {
            // Extra gap added to each push, scaled to the area size by a loaded divisor.
            double marginX = area.width / ChartDataLoader.GetDoubleValue(27);
            double marginY = area.height / ChartDataLoader.GetDoubleValue(27);
            if (!Overlaps(label, other))
            {
                return true;
            }
            var shape = label._getRotatedRectangle();
            RotatedShape otherShape = other._getRotatedRectangle();
            IRectangle[] rectangles = new IRectangle[ChartDataLoader.GetIntValue(3)];
            rectangles[0] = shape.getBoundRectangle();
            rectangles[1] = otherShape.getBoundRectangle();
            IRectangle overlap = RectangleUtil._intersectionOfRectangle(rectangles);
            var startPoint = label._startPoint;
            IPoint center = GetCenter();
            double dx = startPoint.X - center.X;
            double dy = startPoint.Y - center.Y;
            // Normalises the center-to-start-point vector to unit length.
            double length = MathHelper.sqrt(MathHelper.pow(dx, ChartDataLoader.GetIntValue(3)) + MathHelper.pow(dy, ChartDataLoader.GetIntValue(3)));
            dx /= length;
            dy /= length;
            // Rotating the radial unit vector by a quarter turn gives the tangent. Example: start
            // (200, 100) and center (100, 100) give radial (1, 0) and tangent (0, 1), so the push
            // is vertical and uses the overlap height.
            double directionY = dx;
            double directionX = -dy;
            bool horizontal = MathHelper.abs(directionX) > MathHelper.abs(directionY);
            var distance = horizontal ? overlap.width : overlap.height;
            distance += horizontal ? marginX : marginY;
            if (halve)
            {
                // Halved pushes come from ShiftGroup for the first label after a middle that is
                // not fixed.
                distance /= ChartDataLoader.GetDoubleValue(16);
            }
            if (!forward)
            {
                // Backward sweeps scale the distance by a loaded factor to push the other way
                // along the tangent.
                distance *= ChartDataLoader.GetDoubleValue(26);
            }
            var target = label._getRotatedRectangle();
            // The move is tried on a clone first, so a rejected move leaves the real shape
            // untouched.
            RotatedShape probe = target.clone() as RotatedShape;
            probe._translate(distance * directionX, distance * directionY);
            IRectangle probeBounds = probe.getBoundRectangle();
            if (probeBounds.Left < area.Left || probeBounds.right > area.right || probeBounds.Top < area.Top || probeBounds.bottom > area.bottom)
            {
                return false;
            }
            target._translate(distance * directionX, distance * directionY);
            return true;
        }

        /// <summary>
        /// Resets every label to the snapshot ArrangeGroups took at the start of the current pass,
        /// undoing shifts of earlier groups in that pass as well.
        /// </summary>
        private void RestorePositions(List<PieLabel> labels)
        {
            foreach (var label in labels)
            {
                label._setRotatedRectangle(label._getPreviousRotatedRectangle());
            }
        }

        private bool Overlaps(PieLabel first, PieLabel second)
        {
            // Null on either side counts as no overlap, which makes TryShiftLabel succeed without
            // moving.
            return first != null && second != null && GeometryUtils._whetherIntersect(first._getRotatedRectangle(), second._getRotatedRectangle());
        }

        private PieLabel CreateLabel(ILabelView labelView)
        {
            // Labels of invisible points yield null and are skipped by the caller, so they neither
            // get placed nor block others.
            if (((labelView as IPointLabelView)._getPointView())._isVisible() == false)
            {
                return null;
            }
            return new PieLabel(labelView as IRadialLabelView);
        }

        /// <summary>
        /// Writes each label's final angle and center to its view and lays the view out in a
        /// rectangle of the shape's size around that center.
        /// </summary>
        private void ApplyLabels(IRenderSurface engine, List<PieLabel> labels, IRenderState state)
        {
            RotatedShape shape = default(RotatedShape);
            Rectangle bounds = default(Rectangle);
            foreach (var label in labels)
            {
                shape = label._getRotatedRectangle();
                label._dataLabelView()._setTextAngle(shape.angle);
                label._dataLabelView()._setTextLocation(shape.center);
                // The origin is the shape center minus its size divided by a loaded divisor.
                bounds = new Rectangle((shape.center.X - (shape.Size.width / ChartDataLoader.GetDoubleValue(16))), (shape.center.Y - (shape.Size.height / ChartDataLoader.GetDoubleValue(16))), shape.Size.width, shape.Size.height);
                // Labels that got no leader line in the layout loop pass on whatever linePoints
                // they already hold.
                label._dataLabelView().linePoints = label.linePoints;
                label._dataLabelView()._layout(engine, bounds, state);
            }
        }
    }
}
