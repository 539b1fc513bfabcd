/*
 * Lays out the data labels of a run of adjacent pie slices as one group so that they avoid
 * overlapping each other and the pie. The constructor adds up the sweep of every label's slice and
 * links each label back to the group, so the group behaves as one arc whose bisector is angle().
 * _spreadLabels places the middle label or labels first, then SpreadSide walks each half outward,
 * placing labels with PositionLabel and falling back to the recursive backtracking in
 * TryPositionLabels. Label positions are saved and rolled back through the static _backupLabels
 * and _restoreLabels helpers, so any attempt can be undone. PushLabel, _isOverlapWith, getNext and
 * getPrevious let a caller shift a whole group around the ring against its neighbours.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PieLabelGroup
    {
        /// <summary>
        /// The list given to the constructor is stored as is, and its order is the order the layout
        /// walks.
        /// </summary>
        private readonly List<PieLabel> _items;
        /// <summary>
        /// Sum of the sweeps of the slice views behind every label, filled once by the constructor.
        /// </summary>
        private readonly double _sweep;
        private readonly double _startAngle;
        public PieLabelGroup(List<PieLabel> labels)
        {
            // Rejecting an empty list keeps the read of index 0 below and the group angle valid.
            if (labels == null || labels.Count <= 0)
            {
                throw new ChartFormatException(ErrorCode.PARAMETER_VALUE_IS_NULL_OR_EMTPY, new object[] { labels });
            }

            this._items = labels;
            var sweep = 0.0;
            foreach (var item in labels)
            {
                // Each label must come from a donut or bar point view; with any other view the as
                // cast gives null and the next line throws.
                var pieDataPointView = item._dataLabelView()._getPointView() as IDonutBarPointView;
                sweep += pieDataPointView._getSweep();
                // Back-reference so each label can reach its group.
                item.group = this;
            }
            this._sweep = sweep;
            // angle() treats the group as one arc that begins at the first label's start angle.
            this._startAngle = ArrayExtensions.Get(labels, 0).startAngle();
        }
        public double sweep()
        {
            return this._sweep;
        }
        public double startAngle()
        {
            return this._startAngle;
        }
        public double angle()
        {
            // Bisector of the group's arc, wrapped to one turn: start 6.0 and sweep 1.0 give 6.5,
            // which wraps to about 0.217.
            return (this._startAngle + this._sweep / 2) % MathHelpers.TwoPi;
        }
        public List<PieLabel> items()
        {
            return this._items;
        }
        public List<PieLabel> getItemsNeedConsiderCheck()
        {
            // Labels marked skipProcess, which SpreadSide sets when it cannot place one, are left
            // out of overlap checks and pushing.
            return ArrayExtensions.filter(this._items, dataLabelPosition => !dataLabelPosition.skipProcess);
        }
        /// <summary>
        /// Splits a list with the extra item going to the first half: 5 labels give sliceEnd 3, so
        /// indices 0 to 2 and 3 to 4; 4 labels give 0 to 1 and 2 to 3. With one label or none, both
        /// halves are a copy of the whole list.
        /// </summary>
        static List<PieLabel> GetHalf(List<PieLabel> labels, bool firstHalf)
        {
            double length = labels.Count;
            if (!(length > 1))
            {
                return ArrayExtensions.slice(labels);
            }
            var sliceEnd = (int)Math.Floor((length + 1) / 2);
            if (firstHalf)
            {
                return ArrayExtensions.slice(labels, 0, sliceEnd);
            }
            return ArrayExtensions.slice(labels, sliceEnd);
        }
        /// <summary>
        /// Tests whether the trailing half of the earlier group touches the leading half of the
        /// later one; forward means this group comes first, otherwise the roles swap. Each test
        /// uses the rotated rectangle, the connecting line points and the line width.
        /// </summary>
        public bool _isOverlapWith(PieLabelGroup other, bool forward)
        {
            var a1 = ArrayExtensions.slice(this.getItemsNeedConsiderCheck());
            var b1 = ArrayExtensions.slice(other.getItemsNeedConsiderCheck());
            if (!forward)
            {
                var temp = a1;
                a1 = b1;
                b1 = temp;
            }
            var headItems = GetHalf(a1, false);
            // Reversed so the labels nearest the shared boundary are tested first, and the loop
            // returns true at the first hit.
            ArrayExtensions.reverse(headItems);
            var tailItems = GetHalf(b1, true);
            foreach (var headItem in headItems)
            {
                var headItemRBounds = headItem._getRotatedRectangle();
                var headItemLines = headItem.linePoints;
                var result = ArrayExtensions.AnyMatch(tailItems, d => d._intersectsWithRotatedRectangleAndLines(headItemRBounds, headItemLines, headItem.connectingLineWidth()));
                if (result)
                {
                    return true;
                }
            }
            return false;
        }
        public PieLabelGroup getNext(List<PieLabelGroup> groups)
        {
            // Neighbours are found by position in the given list, and a group not in it gets null.
            var i = ArrayExtensions.indexOf(groups, this);
            if (i == -1)
            {
                return null;
            }
            // The list is treated as a ring: with 3 groups, index 2 wraps to index 0.
            return (i == groups.Count - 1) ? ArrayExtensions.Get(groups, 0) : ArrayExtensions.Get(groups, i + 1);
        }
        public PieLabelGroup getPrevious(List<PieLabelGroup> groups)
        {
            var i = ArrayExtensions.indexOf(groups, this);
            if (i == -1)
            {
                return null;
            }
            // Wraps the other way: index 0 gets the last group.
            return (i == 0) ? ArrayExtensions.Get(groups, groups.Count - 1) : ArrayExtensions.Get(groups, i - 1);
        }
        public static void _backupLabels(List<PieLabel> labels)
        {
            // A null list is ignored, and each label takes its own snapshot of its current
            // position.
            if (labels != null)
            {
                foreach (var item in labels)
                {
                    item._backupLabelInformation();
                }
            }
        }
        public static List<PieLabelPositionInfo> _getLabelInformations(List<PieLabel> labels)
        {
            // A null list gives an empty result rather than null.
            return labels != null
                ? ArrayExtensions.Map(labels, dataLabelPosition => dataLabelPosition._getCurrentLabelInformation())
                : new List<PieLabelPositionInfo>()
            ;
        }
        public static void _setLabelInfos(List<PieLabel> labels, List<PieLabelPositionInfo> labelInfos)
        {
            if (labels == null || labelInfos == null)
            {
                throw new ChartFormatException(ErrorCode.PARAMETER_VALUE_NOT_MATCHED, new object[] { labels });
            }
            // Infos are applied to labels by index, so both lists must be the same length.
            if (labels.Count != labelInfos.Count)
            {
                throw new ChartFormatException(ErrorCode.PARAMETER_VALUE_NOT_MATCHED, new object[] { labels });
            }
            if (labels != null)
            {
                var length = labels.Count;
                for (var i = 0; i < length; i++)
                {
                    ArrayExtensions.Get(labels, i)._setLabelInfo(ArrayExtensions.Get(labelInfos, i));
                }
            }
        }
        /// <summary>
        /// The keep flag is handed to each label unchanged; a null list does nothing.
        /// </summary>
        public static void _restoreLabels(List<PieLabel> labels, bool keep)
        {
            if (labels != null)
            {
                foreach (var item in labels)
                {
                    item._restoreLabelInfo(keep);
                }
            }
        }
        /// <summary>
        /// Recursive backtracking: the last label in the list is the one being placed and the rest
        /// count as already placed. When it cannot fit, the others are moved through a recursive
        /// call and it tries again.
        /// </summary>
        bool TryPositionLabels(IRectangle viewRect, IPoint pieCenter, LabelLayoutOptions layoutOption, bool clockwise, List<PieLabel> labels, List<IPositionValidator> blockIndexes, List<IPositionValidator> blockCollisions, bool pushing, bool reversed = false)
        {
            if (labels.Count <= 0) {return false;}
            // Works on a copy so the Pop below does not shrink the caller's list.
            labels = ArrayExtensions.slice(labels);
            var current = ArrayExtensions.Pop(labels);
            // A reversed pass flips the search direction and accepts overlapped spots from the
            // first try.
            var allowOverlap = reversed;
            _backupLabels(labels);
            // Key built from the connection point's X and Y; cacheFailedPoints records points
            // where this label already failed, so a repeat ends at once without searching again.
            var k = ArrayExtensions.Join(new List<double> { current.connectionPoint.X, current.connectionPoint.Y }, "a");
            if (PolygonHelper.DictionaryContains(current.cacheFailedPoints, k)
                && DictionaryExtensions.GetOrDefault(current.cacheFailedPoints, k))
            {
                return false;
            }
            var backuped = new List<PieLabel>
            {
                current
            };
            _backupLabels(backuped);
            while (true)
            {
                var v = PositionLabel(viewRect, pieCenter, layoutOption, current, reversed ? !clockwise : clockwise, labels, blockIndexes, blockCollisions, pushing, allowOverlap);
                if (v.success)
                {
                    return true;
                }
                // With no other labels left there is nothing to move, so the failure is final.
                if (labels.Count == 0)
                {
                    return false;
                }
                if (!v.canRetry)
                {
                    // No retry is possible, so the current label goes back to its saved position
                    // before giving up.
                    _restoreLabels(backuped, false);
                    break;
                }
                var newBlockIndexes = blockIndexes;
                // The recursive pass gets an extra rule built from the current label, added to the
                // collision validators it must satisfy while moving the others.
                var newBlockCollision = ArrayExtensions.concat(blockCollisions, (IPositionValidator)new ClockwiseOrderPositionRule(new List<PieLabel>
                {
                    current
                }));
                if (TryPositionLabels(viewRect, pieCenter, layoutOption, clockwise, labels, newBlockIndexes, newBlockCollision, pushing, false))
                {
                    return true;
                }
                // The point just tried is marked failed, and the key is rebuilt from the
                // connection point as it now stands.
                DictionaryExtensions.SetEntry(current.cacheFailedPoints, k, true);
                k = ArrayExtensions.Join(new List<double> { current.connectionPoint.X, current.connectionPoint.Y }, "a");
                // After the others have been moved once, later attempts for the current label
                // accept overlapped spots.
                allowOverlap = true;
                if (labels.Count <= 0)
                {
                    break;
                }
            }
            // On giving up, the current point is marked failed, the other labels' failure caches
            // are cleared and their saved positions restored.
            DictionaryExtensions.SetEntry(current.cacheFailedPoints, k, true);
            foreach (var p in labels)
            {
                p.cacheFailedPoints = new Dictionary<string, bool>();
            }
            _restoreLabels(labels, false);
            return false;
        }
        static PieLayoutContext CreateLayoutContext(PieLabelPositionInfo posInfo, IRectangle viewRect, IPoint pieCenter, bool clockwise, LabelLayoutOptions layoutOption)
        {
            return new PieLayoutContext()
            {
                posInfo = posInfo,
                viewRect = viewRect,
                pieCenter = pieCenter,
                clockwise = clockwise,
                layoutOption = layoutOption
            };
        }
        /// <summary>
        /// Walks the candidate locations that _getNextLocation yields, starting from the label's
        /// current angle, point and radius. Each candidate must pass the three fixed rules, then
        /// blockIndexes, then blockCollisions. Running out of candidates gives Failed.
        /// </summary>
        PositionLabelResult PositionLabel(IRectangle viewRect, IPoint pieCenter, LabelLayoutOptions layoutOption, PieLabel dataLabelPosition, bool clockwise, List<PieLabel> placedLabels, List<IPositionValidator> blockIndexes, List<IPositionValidator> blockCollisions, bool pushing, bool allowOverlap)
        {
            var checkBlockingCollisions = new List<IPositionValidator>
            {
                new AngleFitPositionRule(),
                new PiePieceIntersectionRule(),
                new ViewRectanglePositionRule()
            };
            var state = new PolarPoint()
            {
                angle = dataLabelPosition.labelAngle,
                point = dataLabelPosition.connectionPoint,
                radius = dataLabelPosition.offsetRadius
            };
            for (var position = dataLabelPosition._getNextLocation(layoutOption, state, pushing, clockwise, viewRect);
                 position != null;
                 position = dataLabelPosition._getNextLocation(layoutOption, position, pushing, clockwise, viewRect))
            {
                var radius = position.radius;
                var angle = position.angle;
                var label = dataLabelPosition._getLabelPositionEx(position.point, radius, angle, pieCenter, viewRect, layoutOption);
                var layoutContext = CreateLayoutContext(label, viewRect, pieCenter, clockwise, layoutOption);
                if (!dataLabelPosition.validate(checkBlockingCollisions, layoutContext))
                {
                    continue;
                }
                if (!dataLabelPosition.validate(blockIndexes, layoutContext))
                {
                    continue;
                }
                if (!dataLabelPosition.validate(blockCollisions, layoutContext))
                {
                    continue;
                }
                // When collision rules are present, the first candidate that passes them is taken
                // without the order check, and it reports Overlapped if it still intersects the
                // placed labels.
                if (blockCollisions.Count > 0)
                {
                    dataLabelPosition._updateLabelInformation(label.rotatedRectangle, radius, angle, label.linePoints, label.connectionPoint);
                    var code = dataLabelPosition.intersectWith(label, placedLabels) ? PositionLabelResultCode.Overlapped : PositionLabelResultCode.Success;
                    return ChartGeometry.__getPositionlabelResult(code, true);
                }
                // Otherwise a candidate must keep angular order with the placed labels in the
                // given direction.
                if (!dataLabelPosition._isInOrder(label, placedLabels, pieCenter, clockwise))
                {
                    continue;
                }
                var resultFalse1 = dataLabelPosition.intersectWith(label, placedLabels);
                if (!resultFalse1)
                {
                    dataLabelPosition._updateLabelInformation(label.rotatedRectangle, radius, angle, label.linePoints, label.connectionPoint);
                    return ChartGeometry.__getPositionlabelResult(PositionLabelResultCode.Success, true);
                }
                // An intersecting candidate is kept, as Overlapped, only when overlap is allowed;
                // otherwise the search moves on.
                if (!allowOverlap)
                {
                    continue;
                }
                dataLabelPosition._updateLabelInformation(label.rotatedRectangle, radius, angle, label.linePoints, label.connectionPoint);
                return ChartGeometry.__getPositionlabelResult(PositionLabelResultCode.Overlapped, true);
            }
            return ChartGeometry.__getPositionlabelResult(PositionLabelResultCode.Failed, false);
        }
        /// <summary>
        /// Lays out one half from the middle outward; the left half arrives with clockwise false
        /// and is reversed so the label nearest the middle comes first. nextProcessItems holds
        /// labels already settled, starting with the middle label if any, and passedItems holds
        /// those placed on this side.
        /// </summary>
        void SpreadSide(IRectangle viewRect, IPoint pieCenter, LabelLayoutOptions layoutOption, List<PieLabel> labels, bool clockwise, PieLabel middleItem, List<IPositionValidator> blockIndexes)
        {
            labels = ArrayExtensions.slice(labels);
            if (!clockwise)
            {
                ArrayExtensions.reverse(labels);
            }
            var passedItems = new List<PieLabel>();
            var nextProcessItems = new List<PieLabel>();
            if (middleItem != null)
            {
                ArrayExtensions.Push(nextProcessItems, middleItem);
            }
            var validItems = new List<PieLabel>();
            foreach (var item in labels)
            {
                // A label that does not hit any settled label where it stands is accepted as is.
                if (nextProcessItems.Count > 0 && !item.intersectWith(item._getCurrentLabelInformation(), nextProcessItems))
                {
                    ArrayExtensions.Push(nextProcessItems, item);
                    ArrayExtensions.Push(passedItems, item);
                    continue;
                }
                _backupLabels(passedItems);
                var retryItems = new List<PieLabel>();
                retryItems = ArrayExtensions.concat(retryItems, passedItems);
                retryItems = ArrayExtensions.concat(retryItems, item);
                // First tries to place the label among the passed ones without pushing or overlap.
                var success = PositionLabel(viewRect, pieCenter, layoutOption, item, clockwise, passedItems, blockIndexes, new List<IPositionValidator>(), false, false).success;
                if (!success)
                {
                    _backupLabels(new List<PieLabel> { item });
                    // Fallback: a reversed backtracking pass in the opposite direction over the
                    // passed labels plus this one, placed last so it is the one moved first. The
                    // label's own snapshot is taken first so a failed pass can restore it.
                    success = TryPositionLabels(viewRect, pieCenter, layoutOption, !clockwise, retryItems, blockIndexes, new List<IPositionValidator>(), false, true);
                    _restoreLabels(new List<PieLabel> { item }, success);
                }
                if (success)
                {
                    ArrayExtensions.Push(nextProcessItems, item);
                    ArrayExtensions.Push(passedItems, item);
                }
                else
                {
                    // A label that cannot be placed is marked skipProcess and stays out of later
                    // overlap checks.
                    item.skipProcess = true;
                    ArrayExtensions.Push(validItems, item);
                }

                // Passed labels keep or drop their moves according to success.
                _restoreLabels(passedItems, success);
            }
        }
        /// <summary>
        /// With 5 labels, label 2 is laid out first, its connecting-line side bounds both halves,
        /// and the halves are 0 to 1 and 3 to 4. With 4 labels, labels 1 and 2 are both laid out as
        /// middles, the start angle of label 2 bounds both sides, and the halves are 0 to 1 and 2
        /// to 3, with no settled middle label.
        /// </summary>
        public void _spreadLabels(IRectangle viewRect, IPoint pieCenter, LabelLayoutOptions layoutOption)
        {
            var items = this.items();
            var lenItems = items.Count;
            if (lenItems <= 1)
            {
                return;
            }
            PieLabel middleBlock = null;
            int middle;
            IPositionValidator firstIfBlock;
            List<PieLabel> leftItems;
            List<PieLabel> rightItems;
            if (lenItems % 2 == 1)
            {
                middle = (lenItems - 1) / 2;
                middleBlock = ArrayExtensions.Get(items, middle);
                middleBlock._layoutMiddleItemPosition(viewRect, pieCenter, layoutOption);
                firstIfBlock = new ConnectingLineSidePositionRule(middleBlock);
                leftItems = ArrayExtensions.slice(items, 0, middle);
                rightItems = ArrayExtensions.slice(items, middle + 1);
            }
            else
            {
                middle = lenItems / 2;
                ArrayExtensions.Get(items, middle - 1)._layoutMiddleItemPosition(viewRect, pieCenter, layoutOption);
                ArrayExtensions.Get(items, middle)._layoutMiddleItemPosition(viewRect, pieCenter, layoutOption);
                firstIfBlock = new SameSideAnglePositionRule(ArrayExtensions.Get(items, middle).startAngle());
                leftItems = ArrayExtensions.slice(items, 0, middle);
                rightItems = ArrayExtensions.slice(items, middle);
            }

            SpreadSide(viewRect, pieCenter, layoutOption, leftItems, false, middleBlock, new List<IPositionValidator>
            {
                firstIfBlock
            });
            // The right half runs after the left and also gets a rule built from the left labels.
            SpreadSide(viewRect, pieCenter, layoutOption, rightItems, true, middleBlock, new List<IPositionValidator>
            {
                firstIfBlock,
                new OrderedListPositionRule(leftItems)
            });
        }
        /// <summary>
        /// Rotates the group by pushAngle starting from its leading label, the first when clockwise
        /// and the last otherwise. It fails at once if that label would leave its allowed window:
        /// angleRange 1.0 around angle 2.0 allows 1.5 to 2.5, so labelAngle 2.3 pushed by 0.3 gives
        /// 2.6 and fails.
        /// </summary>
        public bool PushLabel(IRectangle viewRect, IPoint pieCenter, LabelLayoutOptions layoutOption, bool clockwise, double pushAngle, List<IPositionValidator> blockCollisions, PieLabelGroup neighbour)
        {
            var itemsNeedConsiderCheck = getItemsNeedConsiderCheck();
            var lenItems = itemsNeedConsiderCheck.Count;
            var currentItem = ArrayExtensions.Get(itemsNeedConsiderCheck, clockwise ? 0 : lenItems - 1);
            var currentAngle = currentItem.labelAngle + (clockwise ? pushAngle : -pushAngle);
            var angleBound = layoutOption.angleRange / 2;
            var angle = currentItem.angle();
            var from = angle - angleBound;
            var to = angle + angleBound;
            if (!ChartGeometry.__isFitAngle(currentAngle, from, to))
            {
                return false;
            }
            var checkNextIfBlock = new ArcPositionRule(currentItem.connectionPoint.clone(), pushAngle);
            var blockingCollisions = new List<IPositionValidator>
            {
                checkNextIfBlock
            };
            if (!clockwise)
            {
                // Only counterclockwise pushes add a rule built from the neighbour group.
                ArrayExtensions.Push(blockingCollisions, (IPositionValidator)new IntersectionPositionRule(neighbour));
            }
            itemsNeedConsiderCheck = ArrayExtensions.slice(itemsNeedConsiderCheck);
            if (clockwise)
            {
                // TryPositionLabels pops the last item first, so the clockwise list is reversed to
                // make the leading label the first one moved.
                ArrayExtensions.reverse(itemsNeedConsiderCheck);
            }
            var checkBlockingCollisions = new List<IPositionValidator>();
            return TryPositionLabels(viewRect, pieCenter, layoutOption, clockwise, itemsNeedConsiderCheck, checkBlockingCollisions, ArrayExtensions.concat(blockingCollisions, blockCollisions), true, false);
        }
    }
}
