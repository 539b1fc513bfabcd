/*
 * Lays out a sunburst (nested ring) chart. covert filters the root's visible children, measures
 * the subtree depth, sums the children's layout values and splits the radial band between inner
 * and outer radius into an offset share and equal per-level ring widths. It then hands a
 * SunburstLayoutInfo to assignViewLayout. That method divides each level's span among its visible
 * nodes in proportion to their layout values. It calls layout on each node and recurses into its
 * visible children with the node's own span, one ring further out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rdl.ReportDom;
using GrapeCity.ActiveReports.Core.Rdl.ReportDom.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SunburstLayout
    {
        public void covert(IHierarchyPointView childrenRootView, double offsetX, double offsetY,
            double childrenRootViewStartAngle, double childrenRootViewSweep,
            double innerRadius, double outerRadius,
            double? arcPercentOfWholeRange, IRenderSurface surface)
        {
            IHierarchyPointLayoutPolicy layoutPolicy;
            double innerTreeDepth;
            double outerRadiusPerTreeDepth;
            double childrenVisualValueSum;
            SunburstLayoutInfo view; //虚拟一个根结点

            if (arcPercentOfWholeRange is null)
            {
                arcPercentOfWholeRange = 0;
            }

            var children = childrenRootView._children.filter(x => x._isVisible());
            layoutPolicy = childrenRootView._getHierarchicalPlotView()._getPointViewLayoutPolicy();
            // getTreeDepth returns 0 for an empty or null list and otherwise 1 plus the deepest
            // child, recursing into every child's _children whether visible or not. Example:
            // visible children that have leaf children give 2, so innerTreeDepth is 3.
            innerTreeDepth = 1 + getTreeDepth(children);
            childrenVisualValueSum = calculateChildrenVisualValueSum(children, layoutPolicy);
            // A null arcPercentOfWholeRange has already become 0 here, so no offset band is
            // reserved. Example: inner 20, outer 120 and fraction 0.1 give an offset band of 10.
            // With innerTreeDepth 3, the remaining 90 is split into treeDepth = 45 per level.
            outerRadiusPerTreeDepth = arcPercentOfWholeRange.Value * (outerRadius - innerRadius);
            var treeDepth = (outerRadius - innerRadius - outerRadiusPerTreeDepth) / (innerTreeDepth - 1);
            // The root info's eighth argument is 0, which marks the top level for the Thickness
            // check in assignViewLayout. Its last argument is the sum of the visible children's
            // values.
            view = new SunburstLayoutInfo(children, offsetX, offsetY,
                childrenRootViewStartAngle, childrenRootViewStartAngle + childrenRootViewSweep,
                innerRadius, innerRadius + treeDepth,
                0, childrenVisualValueSum);
            assignViewLayout(view, layoutPolicy, outerRadiusPerTreeDepth, treeDepth);
        }

        private double calculateChildrenVisualValueSum(List<IHierarchyPointView> children, IHierarchyPointLayoutPolicy layoutPolicy)
        {
            double childrenVisualValueSum = 0;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children.Get(i);
                var visualValue = layoutPolicy._getLayoutVisualValue(child);
                childrenVisualValueSum += visualValue;
            }

            return childrenVisualValueSum;
        }

        private double getTreeDepth(List<IHierarchyPointView> children)
        {
            if ((children != null) && (children.Count > 0))
            {
                double max = 0;
                int i = 0;
                do
                {
                    var depth = getTreeDepth(children.Get(i)._children);
                    if (max < depth)
                    {
                        max = depth;
                    }

                    i++;
                } while (i < children.Count);

                return max + 1;
            }

            return 0;
        }

        private void assignViewLayout(SunburstLayoutInfo view, IHierarchyPointLayoutPolicy layoutPolicy,
            double outerRadiusPerTreeDepth, double treeDepth)
        {
            // This value is a running angle. Each child's sweep is added after it is laid out, so
            // siblings sit end to end from this starting point.
            var startAngle = view.InnerRadius;
            var visualValueSum = view.VisibleNodes.reduce<double, IHierarchyPointView>(
                (sum, node) => sum + layoutPolicy._getLayoutVisualValue(node), 0d);
            visualValueSum = MathHelper.larger(visualValueSum, view.Depth);
            // A zero sum gives percent 0 instead of a division by zero, so every node then gets a
            // zero sweep. Example: RingWidth 6 and node values 1, 2 and 3 give percent 1 and
            // sweeps 1, 2 and 3.
            var percent = visualValueSum != 0 ? view.RingWidth / visualValueSum : 0;

            for (int i = 0; i < view.VisibleNodes.Count; i++)
            {
                var subView = view.VisibleNodes.Get(i) as IPointView;
                var visualValue = layoutPolicy._getLayoutVisualValue(subView);
                var subSweepAngle = visualValue * percent;
                var centerX = view.CenterX;
                var centerY = view.CenterY;
                // This branch runs only for the top level. It pushes the node's centre outward by
                // outerRadiusPerTreeDepth in the direction of the slice's start plus a fraction of
                // its sweep. Nested levels receive this shifted centre through nextRootView, so
                // the child rings move with their parent.
                if (view.Thickness == 0)
                {
                    centerX = view.CenterX + outerRadiusPerTreeDepth * MathHelper.cos(startAngle + subSweepAngle / ChartDataLoader.GetDoubleValue(16));
                    centerY = view.CenterY + outerRadiusPerTreeDepth * MathHelper.sin(startAngle + subSweepAngle / ChartDataLoader.GetDoubleValue(16));
                }

                subView.layout(
                    new Point2D(centerX, centerY),
                    view.SweepAngle,
                    view.StartAngle,
                    startAngle,
                    subSweepAngle
                );

                if (subView._children.Count > 0)
                {
                    // The nested info gets the node's own start and end angle, the next ring band
                    // of width treeDepth, a Thickness one higher and the node's value as its sum.
                    // The test above counts all children, but only the visible ones are passed on.
                    var nextRootView = new SunburstLayoutInfo(
                        subView._children.filter(x => x._isVisible()),
                        centerX,
                        centerY,
                        startAngle, startAngle + subSweepAngle,
                        view.SweepAngle, view.SweepAngle + treeDepth,
                        view.Thickness + 1, visualValue);
                    assignViewLayout(nextRootView, layoutPolicy, outerRadiusPerTreeDepth, treeDepth);
                }

                startAngle += subSweepAngle;
            }
        }
    }
}
