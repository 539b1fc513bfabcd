/*
 * Places legends whose position is Plot, drawn over the plot area. The constructor groups them by
 * equal legends options, keeping first-seen order, and makes one LegendLayoutView per group.
 * Layout lets each group place itself inside the given rectangle without shrinking the rectangle
 * it returns. Rendering wraps all groups in one group drawn on a region from the first group's
 * container rectangle, and hit testing walks the groups from last to first.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FrontLegendLayerView : ChartElement3<IPlotView2>, ILegendLayerView, IView, IInterfaceQuery, IDisposableView
    {
        private readonly List<LegendLayoutView> layoutViews;
        public FrontLegendLayerView(IPlotView2 plotView, List<ILegendView> legendViews) : base(plotView)
        {
            var contexts = new List<LegendContext>();
            foreach (var legendView in legendViews)
            {
                // Legends at any other position are left out of this layer.
                if (legendView._position() != LegendPosition.Plot)
                {
                    continue;
                }
                // Looks for a group with equal options. For plot legends A, B and C, where A and C
                // have equal options, this yields the groups [A, C] and [B].
                var legend = PolygonHelper.FindFirst(contexts, legendCollection =>
                    LegendsEqualityComparer._legendsOptionEqualityComparer._equalsWith(legendCollection.Options, legendView._legendsOption()));
                if (legend == null)
                {
                    ArrayExtensions.Push(contexts, new LegendContext[] { new LegendContext(legendView._legendsOption(), new List<ILegendView>() { legendView }) });
                }
                else
                {
                    ArrayExtensions.Push(legend.LegendViews, new ILegendView[] { legendView });
                }
            }

            var views = new List<LegendLayoutView>();
            foreach (var context in contexts)
            {
                ArrayExtensions.Push(views, new LegendLayoutView[] { new LegendLayoutView(this, context.LegendViews, context.Options) });
            }
            layoutViews = views;
        }
        /// <summary>
        /// Returns the legends of all groups in group order, which follows the first appearance of
        /// each options set.
        /// </summary>
        public List<ILegendView> _getLegendViews()
        {
            var views = new List<ILegendView>();
            foreach (var layoutView in layoutViews)
            {
                ArrayExtensions.Push(views, layoutView._legendViews().ToArray());
            }
            return views;
        }

        public IRectangle _layout(IRenderSurface surface, IRectangle rect, IRenderState state)
        {
            // Every group is laid out against the same rectangle, and nothing here shrinks it,
            // unlike the back layer's layout.
            var remaining = rect.clone();
            foreach (var layoutView in layoutViews)
            {
                if (layoutView != null)
                {
                    layoutView._layout(surface, remaining, state);
                }
            }
            return remaining;
        }

        public override void _render(IRenderSurface surface, IRenderState state)
        {
            if (_zLevel != state._currentZLevel)
            {
                return;
            }
            // The region comes only from the first group's container rectangle. With no groups, or
            // a zero or negative width or height, nothing is drawn.
            if (layoutViews.Count > 0)
            {
                var containerRect = layoutViews[0]._containerRect();
                var region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(containerRect.Left, containerRect.Top, containerRect.width, containerRect.height);
                if (containerRect.width > 0 && containerRect.height > 0)
                {
                    surface.drawGroup(null, region, null, (groupSurface) =>
                    {
                        foreach (var layoutView in layoutViews)
                        {
                            layoutView._render(groupSurface, state);
                        }
                    });
                }
            }
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }
            PlotElementInfo result = null;
            // Checks the groups last to first, the reverse of drawing order, and returns the first
            // hit.
            foreach (var layoutView in ArrayExtensions.reverse(ArrayExtensions.slice(layoutViews)))
            {
                result = layoutView != null ? layoutView._hitTest(point, zLevel, filter) : null;
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            // Answers only the name IBolderLegendLayerView. Every other name, ILegendLayerView
            // included, yields null.
            return name == "IBolderLegendLayerView" ? this : null;
        }

        public IPlotView2 _getPlotAreaView()
        {
            return Owner;
        }

        public void dispose()
        {
            foreach (var layoutView in layoutViews)
            {
                if (layoutView != null)
                {
                    layoutView.dispose();
                }
            }
        }
    }
}
