/*
 * Places legends docked at the plot's left, right, top and bottom edges. The constructor hands the
 * same legend list to one builder per edge. When no builder is given, it uses a
 * LegendListViewBuilder that keeps only that edge's legends and returns null when none match, so
 * any of the four lists can be absent. Layout cuts each present list out of the rectangle in the
 * order left, right, top, bottom and returns what is left for the plot. Rendering follows that
 * same order, hit testing runs it backwards, and dispose releases each list.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BackLegendLayerView : ChartElement3<IPlotView2>, ILegendLayerView, IView, IInterfaceQuery, IDisposableView
    {
        private readonly ILegendListView leftListView;
        private readonly ILegendListView rightListView;
        private readonly ILegendListView topListView;
        private readonly ILegendListView bottomListView;
        /// <summary>
        /// Any builder left null is replaced by a default for its own edge. All building happens
        /// here, so the four lists are fixed for the life of the view.
        /// </summary>
        public BackLegendLayerView
        (IPlotView2 plotView, List<ILegendView> legendViews, ILegendListViewBuilder leftBuilder = null, ILegendListViewBuilder rightBuilder = null, ILegendListViewBuilder topBuilder = null, ILegendListViewBuilder bottomBuilder = null) : base(plotView)
        {
            if (leftBuilder == null)
            {
                leftBuilder = new LegendListViewBuilder(LegendPosition.Left);
            }
            // The full list goes to every builder, and picking out the legends for one edge is the
            // builder's job. The result may be null.
            leftListView = leftBuilder._buildLegendListView(this, legendViews);
            if (rightBuilder == null)
            {
                rightBuilder = new LegendListViewBuilder(LegendPosition.Right);
            }
            rightListView = rightBuilder._buildLegendListView(this, legendViews);
            if (topBuilder == null)
            {
                topBuilder = new LegendListViewBuilder(LegendPosition.Top);
            }
            topListView = topBuilder._buildLegendListView(this, legendViews);
            if (bottomBuilder == null)
            {
                bottomBuilder = new LegendListViewBuilder(LegendPosition.Bottom);
            }
            bottomListView = bottomBuilder._buildLegendListView(this, legendViews);
        }

        /// <summary>
        /// Gathers the legend views in left, right, top, bottom order, skipping edges that have no
        /// list.
        /// </summary>
        public virtual List<ILegendView> _getLegendViews()
        {
            var views = new List<ILegendView>();
            if (leftListView != null)
            {
                ArrayExtensions.Push(views, leftListView._legendViews().ToArray());
            }
            if (rightListView != null)
            {
                ArrayExtensions.Push(views, rightListView._legendViews().ToArray());
            }
            if (topListView != null)
            {
                ArrayExtensions.Push(views, topListView._legendViews().ToArray());
            }
            if (bottomListView != null)
            {
                ArrayExtensions.Push(views, bottomListView._legendViews().ToArray());
            }
            return views;
        }

        /// <summary>
        /// Each list lays itself out in the space left by the ones before it, so the side lists get
        /// the full height and the top and bottom lists only the width between them. Example: rect
        /// 0,0 400x300 with lists 50 wide, 40 wide, 30 high and 20 high leaves Left 50, Top 30,
        /// width 310, height 250.
        /// </summary>
        public virtual IRectangle _layout(IRenderSurface surface, IRectangle rect, IRenderState state)
        {
            var remaining = rect.clone();
            if (leftListView != null)
            {
                leftListView._layout(surface, remaining, state);
                // The list's rectangle is read after its layout call, since that call is what sets
                // it.
                remaining.Left += leftListView._getRectangle().width;
                remaining.width -= leftListView._getRectangle().width;
            }
            if (rightListView != null)
            {
                rightListView._layout(surface, remaining, state);
                // Left is kept because the right list sits at the far edge, so only the width
                // shrinks.
                remaining.width -= rightListView._getRectangle().width;
            }
            if (topListView != null)
            {
                topListView._layout(surface, remaining, state);
                remaining.Top += topListView._getRectangle().height;
                remaining.height -= topListView._getRectangle().height;
            }
            if (bottomListView != null)
            {
                bottomListView._layout(surface, remaining, state);
                remaining.height -= bottomListView._getRectangle().height;
            }
            return remaining;
        }

        public override void _render(IRenderSurface surface, IRenderState state)
        {
            // Any pass whose current z level differs from this element's draws nothing, not even
            // the lists.
            if (_zLevel != state._currentZLevel)
            {
                return;
            }
            if (leftListView != null)
            {
                leftListView._render(surface, state);
            }
            if (rightListView != null)
            {
                rightListView._render(surface, state);
            }
            if (topListView != null)
            {
                topListView._render(surface, state);
            }
            if (bottomListView != null)
            {
                bottomListView._render(surface, state);
            }
        }

        /// <summary>
        /// Checks bottom, top, right, left, the reverse of drawing order, and returns the first
        /// hit. A different z level or no hit gives null.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }
            PlotElementInfo result = null;
            if (bottomListView != null)
            {
                result = bottomListView._hitTest(point, zLevel, filter);
                if (result != null)
                {
                    return result;
                }
            }
            if (topListView != null)
            {
                result = topListView._hitTest(point, zLevel, filter);
                if (result != null)
                {
                    return result;
                }
            }
            if (rightListView != null)
            {
                result = rightListView._hitTest(point, zLevel, filter);
                if (result != null)
                {
                    return result;
                }
            }
            if (leftListView != null)
            {
                result = leftListView._hitTest(point, zLevel, filter);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            // Only this exact name is answered, and any other yields null.
            if (name == "ILegendLayerView")
            {
                return this;
            }
            return null;
        }

        public IPlotView2 _getPlotAreaView()
        {
            return Owner;
        }

        /// <summary>
        /// Releases each list that was built and skips edges without a list.
        /// </summary>
        public virtual void dispose()
        {
            if (leftListView != null)
            {
                leftListView.dispose();
            }
            if (rightListView != null)
            {
                rightListView.dispose();
            }
            if (topListView != null)
            {
                topListView.dispose();
            }
            if (bottomListView != null)
            {
                bottomListView.dispose();
            }
        }
    }
}
