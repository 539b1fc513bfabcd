/*
 * Thins out axis ticks and labels so that only every n-th one stays visible, then carries the
 * hidden state up through hierarchical label trees. Hiding works by setting the _intervalHidden
 * flag on items that implement IIntervalHiddenOption, and items without that interface are left
 * alone. No method here ever clears a flag, so an item hidden earlier stays hidden after later
 * calls.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisIntervalHelper
    {
        public static void _hideAxisTicks(List<ITickRotateLine> tickViews, double interval)
        {
            for (var i = 0; i < tickViews.Count; ++i)
            {
                // Keeps indexes that are exact multiples of interval: with interval 3, indexes 0,
                // 3 and 6 stay, while 1, 2, 4 and 5 are hidden. The remainder is floating-point,
                // so an interval of 1 hides nothing, and an interval of 0 gives NaN, which hides
                // every item.
                if (i % interval != 0)
                {
                    var tick = tickViews[i];
                    if (tick is IIntervalHiddenOption)
                    {
                        ((IIntervalHiddenOption)tick)._intervalHidden = true;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the index-based hiding to the flat label list first. It then collects the labels
        /// that are hierarchy nodes and passes their hidden state up to the parent levels.
        /// </summary>
        public static void _hideAxisLabels(List<TickLabelView> labelViews, double interval)
        {
            _hideAxisLabelsCore(labelViews, interval);

            List<IHierarchyNode> nodes = new List<IHierarchyNode>();
            foreach (var label in labelViews)
                if (label is IHierarchyNode)
                    nodes.Push(label as IHierarchyNode);

            _hideTreeAxisLabels(nodes);
        }
        static void _hideAxisLabelsCore(List<TickLabelView> labelViews, double interval)
        {
            for (var i = 0; i < labelViews.Count; ++i)
            {
                if (i % interval != 0)
                {
                    var label = labelViews[i];
                    if (label is IIntervalHiddenOption)
                    {
                        ((IIntervalHiddenOption)label)._intervalHidden = true;
                    }
                }
            }
        }
        /// <summary>
        /// Works recursively: each pass gathers the distinct parents of the current level and
        /// recurses on them, stopping at a level with no parents. A parent is hidden when the first
        /// child seen for it is hidden; for example, children A (hidden) and B (visible) under P
        /// hide P.
        /// </summary>
        static void _hideTreeAxisLabels(List<IHierarchyNode> labelViews)
        {
            if (labelViews.Count == 0)
                return;

            List<IHierarchyNode> parents = new List<IHierarchyNode>();
            IHierarchyNode lastParent = null;

            foreach (var labelView in labelViews)
            {
                var parent = labelView._getParent();
                // A parent is handled only when it differs from the previous one, so children of
                // one parent are expected to be contiguous; if another parent's children sit
                // between them, that parent is pushed twice.
                if (parent != null && parent != lastParent)
                {
                    if (parent is IIntervalHiddenOption
                        && labelView is IIntervalHiddenOption
                        && ((IIntervalHiddenOption)labelView)._intervalHidden)
                    {
                        ((IIntervalHiddenOption)parent)._intervalHidden = true;
                    }

                    parents.Push(parent);
                    lastParent = parent;
                }
            }

            _hideTreeAxisLabels(parents);
        }
    }
}
