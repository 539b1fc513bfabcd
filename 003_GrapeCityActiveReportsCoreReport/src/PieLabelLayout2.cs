/*
 * Places pie or donut data labels in four passes. First, visible labels get smart positions in
 * ascending sweep order, each seeing the labels placed before it. Second, labels at one chosen
 * position are sorted by angle and split into groups of consecutive labels whose rotated
 * rectangles touch. Third, each group is spread, and overlapping neighbouring groups, including
 * the last and first, are pushed apart in growing angle steps up to a limit. Fourth, every visible
 * label is laid out from its final rotated rectangle.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PieLabelLayout2<T> : PieLabelLayout3<T>
        where T : IBarSeriesView
    {
        /// <summary>
        /// Captured once from the host at construction, and used as both the spread bounds and the
        /// source of the pivot centre.
        /// </summary>
        private readonly IRectangle pieRect;
        /// <summary>
        /// Computed once in the constructor and shared by every spread and overlap-resolution pass.
        /// </summary>
        private readonly LabelLayoutOptions labelLayoutOptions;
        public PieLabelLayout2(T param) : base(param)
        {
            pieRect = param._rectangle();
            labelLayoutOptions = _getSmartLabelPosition();
        }
        private LabelLayoutOptions _getSmartLabelPosition()
        {
            // All angular options are whole multiples of this unit, so the angle step, push step
            // and angle range scale together.
            double angleUnit = MathHelper.PI / ChartDataLoader.GetDoubleValue(20);
            return new LabelLayoutOptions()
            {
                angleStep = ChartDataLoader.GetDoubleValue(16) * angleUnit,
                pushAngleStep = ChartDataLoader.GetDoubleValue(31) * angleUnit,
                angleRange = ChartDataLoader.GetDoubleValue(24) * angleUnit,
                radiusStep = ChartDataLoader.GetDoubleValue(28),
                pointNormalizeUnit = 1,
                horizontalLineWidth = ChartDataLoader.GetDoubleValue(31),
            };
        }
        public IRectangle _viewRect() => pieRect;
        public IPoint _pieCenter() => pieRect.center;
        public override void _layoutDataLabelViewList(IRenderSurface context, List<ILabelView> dataLabelViewArray, IRenderState layoutContext)
        {
            // Sorts ascending by the sweep of each label's donut point view, so narrower slices
            // are positioned first.
            ArrayExtensions.Sort(dataLabelViewArray, (m, n) =>
            {
                var o = m as IPointLabelView;
                var p = n as IPointLabelView;
                var q = o._getPointView() as IDonutBarPointView;
                var r = p._getPointView() as IDonutBarPointView;
                return q._getSweep() - r._getSweep();
            });
            List<PieLabel> dataLabelViewDataArray = new List<PieLabel>();
            foreach (var i in dataLabelViewArray)
            {
                var dataLabelViewData = _getPieDataLabelViewData(i);
                // Labels of invisible points are dropped here and are neither spread nor laid out.
                if (dataLabelViewData == null)
                    continue;
                // The label is appended before its smart position is set, so the list it sees
                // holds itself plus every label already placed.
                ArrayExtensions.Push(dataLabelViewDataArray, new[] { dataLabelViewData });
                dataLabelViewData._setSmartLabelPosition(context, dataLabelViewDataArray);
            }
            // Only labels whose position equals the loaded value take part in spreading. The rest
            // keep their smart position but are still laid out below.
            var dataLabelViewList = _getDataLabelViewItemList(dataLabelViewDataArray);
            // Spreading works on the rectangles set by the smart position; layout comes after it, so
            // the views take the spread positions.
            _doSpread(dataLabelViewList);
            _doLayout(context, dataLabelViewDataArray, layoutContext);
        }
        private PieLabel _getPieDataLabelViewData(ILabelView dataLabelView)
        {
            if (!(dataLabelView as IPointLabelView)._getPointView()._isVisible())
                return null;
            return new PieLabel(dataLabelView as IRadialLabelView);
        }
        private List<PieLabel> _getDataLabelViewItemList(List<PieLabel> dataLabelViewDataList)
        {
            // The angle sort gives _separate the circular neighbour order it relies on.
            List<PieLabel> result = ArrayExtensions.Sort(
                ArrayExtensions.filter(dataLabelViewDataList, (i) => (int)i._getLabelPosition() == ChartDataLoader.GetIntValue(14)),
                (i, j) => i.angle() - j.angle());
            return result;
        }
        protected void ResolveOverlaps(PieLabelGroup outer, PieLabelGroup inner, List<PieLabelGroup> reuslt, LabelLayoutOptions smartLabelPosition)
        {
            // Whatever the branch, outer is always pushed with false and inner with true. The
            // branch only decides which group tries first in each round: the one with fewer
            // labels, or the narrower one on a count tie.
            var newOuter = inner;
            var newInner = outer;
            bool aligned = true;
            bool pushAligned = aligned;
            var outerLength = outer.items().Count;
            var innerLength = inner.items().Count;
            if (outerLength < innerLength || (outerLength == innerLength && outer.sweep() < inner.sweep()))
            {
                newOuter = outer;
                newInner = inner;
                pushAligned = !aligned;
            }
            bool result0 = true, result1 = true;
            bool moved0 = false, moved1 = false;
            List<PieLabelPositionInfo> lastLabelRecord0 = null;
            List<PieLabelPositionInfo> lastLabelRecord1 = null;
            var radius = 1;
            var limit = smartLabelPosition.angleRange;
            // The push angle grows as radius times the push step. For example, with a range of 3.5
            // steps, angles of 1, 2 and 3 steps are tried, and radius 4 ends the loop.
            while (radius * smartLabelPosition.pushAngleStep <= limit)
            {
                if (!moved0)
                {
                    // The labels are backed up before each push, so a failed or non-final attempt
                    // can be undone through _restoreLabels.
                    PieLabelGroup._backupLabels(newOuter.items());
                    // Once the other group can no longer move, this push must also satisfy a
                    // clockwise-order rule against that group's labels.
                    List<IPositionValidator> overlapList = moved1 ? new List<IPositionValidator>() { new ClockwiseOrderPositionRule(newInner.items()) } : new List<IPositionValidator>();
                    result0 = newOuter.PushLabel(_viewRect(), _pieCenter(), smartLabelPosition, pushAligned, radius * smartLabelPosition.pushAngleStep, overlapList, newOuter.getPrevious(reuslt));
                    if (result0)
                    {
                        // Overlap is checked on the original pair. As soon as one push separates
                        // them, the loop stops and the pushed positions are kept.
                        if (!outer._isOverlapWith(inner, aligned))
                        {
                            break;
                        }
                        lastLabelRecord0 = PieLabelGroup._getLabelInformations(newOuter.items());
                    }
                    else
                    {
                        // A failed push freezes this group for the rest of the loop. If the other
                        // group is still moving, the last successful push record is reapplied.
                        moved0 = true;
                        if (!moved1)
                        {
                            if (lastLabelRecord0 != null)
                            {
                                PieLabelGroup._setLabelInfos(newOuter.items(), lastLabelRecord0);
                            }
                        }
                    }
                }
                if (!moved1)
                {
                    PieLabelGroup._backupLabels(newInner.items());
                    List<IPositionValidator> overlapList = moved0 ? new List<IPositionValidator>() { new ClockwiseOrderPositionRule(newOuter.items()) } : new List<IPositionValidator>();
                    result1 = newInner.PushLabel(_viewRect(), _pieCenter(), smartLabelPosition, pushAligned == false, radius * smartLabelPosition.pushAngleStep, overlapList, newInner.getPrevious(reuslt));
                    if (result1)
                    {
                        if (!outer._isOverlapWith(inner, aligned))
                        {
                            break;
                        }
                        lastLabelRecord1 = PieLabelGroup._getLabelInformations(newInner.items());
                    }
                    else
                    {
                        moved1 = true;
                        if (!moved0)
                        {
                            if (lastLabelRecord1 != null)
                            {
                                PieLabelGroup._setLabelInfos(newInner.items(), lastLabelRecord1);
                            }
                        }
                    }
                }
                if (!moved0)
                {
                    PieLabelGroup._restoreLabels(newOuter.items(), false);
                }
                if (!moved1)
                {
                    PieLabelGroup._restoreLabels(newInner.items(), false);
                }
                radius += 1;
                // The loop stops early when neither group can move further.
                if (moved0 && moved1)
                {
                    break;
                }

            }
            // True when the last push attempted by either group succeeded. The final restore of
            // both groups depends on this flag.
            var isMoved = result0 || result1;
            PieLabelGroup._restoreLabels(newOuter.items(), isMoved);
            PieLabelGroup._restoreLabels(newInner.items(), isMoved);
        }
        private void _doLayout(IRenderSurface context, List<PieLabel> dataLabelViewDataArray, IRenderState layoutContext)
        {
            foreach (var i in dataLabelViewDataArray)
            {
                var item = i._dataLabelView();
                var rect = i._getRotatedRectangle();
                item._setTextLocation(rect.center);
                item._setTextAngle(rect.angle);
                item.linePoints = i.linePoints;
                // The layout rectangle is axis-aligned and centred on the rotated rectangle's
                // centre. For example, centre (100,50) and size 40x20 give (80,40,40,20).
                item._layout(context, new Rectangle(rect.center.X - rect.Size.width / 2, rect.center.Y - rect.Size.height / 2, rect.Size.width, rect.Size.height), layoutContext);
            }
        }
        private List<PieLabelGroup> _separate(List<PieLabel> dataLabelViewDataArray)
        {
            var dataLabelViewDataArrayLength = dataLabelViewDataArray.Count;
            // With zero labels this returns an empty list, and with one label a single group.
            if (dataLabelViewDataArrayLength <= 1)
                return dataLabelViewDataArrayLength > 0 ? new List<PieLabelGroup>() { new PieLabelGroup(dataLabelViewDataArray) } : new List<PieLabelGroup>();
            var result = new List<PieLabelGroup>();
            var pieceArray = new List<PieLabel>();
            for (int index = 0; index < dataLabelViewDataArrayLength; index += 1)
            {
                var item = ArrayExtensions.Get(dataLabelViewDataArray, index);
                ArrayExtensions.Push(pieceArray, new[] { item });
                // A label that touches its successor stays in the current run. Otherwise the run
                // is closed as a group at this gap.
                if (GeometryUtils._whetherIntersect(item._getRotatedRectangle(), item.getNext(dataLabelViewDataArray)._getRotatedRectangle()))
                    continue;
                ArrayExtensions.Push(result, new[] { new PieLabelGroup(pieceArray) });
                pieceArray = new List<PieLabel>();
            }
            // A leftover run means the last label touches its successor, so the run is prepended
            // to the first group. For A,B,C,D where only B and C are apart and D touches its
            // successor, this gives one group C,D,A,B. If there was no gap at all, the labels form
            // one group.
            if (pieceArray.Count > 0)
            {
                if (result.Count > 0)
                {
                    pieceArray = ArrayExtensions.concat(pieceArray, ArrayExtensions.Get(result, 0).items());
                    ArrayExtensions.Set(result, 0, new PieLabelGroup(pieceArray));
                }
                else
                {
                    return new List<PieLabelGroup>() { new PieLabelGroup(dataLabelViewDataArray) };
                }
            }
            return result;
        }
        private void _doSpread(List<PieLabel> dataLabelViewList)
        {
            var rect = _viewRect();
            var center = _pieCenter();
            var list = _separate(dataLabelViewList);
            var groupedAllList = ArrayExtensions.slice(list);
            foreach (var item in list)
            {
                // Each group first spreads its own labels inside the pie rectangle around the pie
                // centre, before groups are compared with each other.
                item._spreadLabels(rect, center, labelLayoutOptions);
            }
            if (list.Count > 1)
            {
                PieLabelGroup prev = null;
                // The first group is appended again so that the last-to-first pair is also checked
                // for overlap.
                var cyclic = ArrayExtensions.concat(ArrayExtensions.concat(new List<PieLabelGroup>(), list), new[] { ArrayExtensions.Get(list, 0) });
                foreach (var i in cyclic)
                {
                    if (prev != null)
                    {
                        if (prev._isOverlapWith(i, true))
                        {
                            // groupedAllList, taken before this loop, is the list each group uses
                            // to find its previous group while pushing.
                            ResolveOverlaps(prev, i, groupedAllList, labelLayoutOptions);
                        }
                    }
                    prev = i;
                }
            }
        }
    }
}
