/*
 * Wraps the base legend layer with an optional list view that groups extra legend views. Each
 * override first runs the base behaviour, then applies the list view if there is one. Dispose and
 * render run the base first and the list view second. Hit testing asks the list view first, and
 * layout takes the list view's space out of the base rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LegendLayerView : BackLegendLayerView
    {
        private readonly ILegendOptions _legendOption;
        /// <summary>
        /// May be null; every member checks it before use.
        /// </summary>
        private readonly ILegendListView _legendListView;

        public ILegendOptions _option()
        {
            return _legendOption;
        }

        public override void dispose()
        {
            base.dispose();
            if (_legendListView != null)
            {
                _legendListView.dispose();
            }
        }

        public override System.Collections.Generic.List<ILegendView> _getLegendViews()
        {
            System.Collections.Generic.List<ILegendView> all = base._getLegendViews();

            if (_legendListView != null)
            {
                // Appends the list view's legend views after the base ones, so callers see one
                // combined list.
                ArrayExtensions.Push(all, ArrayExtensions.toArray(_legendListView._legendViews()));
            }
            return all;
        }

        public override void _render(IRenderSurface surface, IRenderState state)
        {
            base._render(surface, state);
            if (_legendListView != null)
            {
                // Renders after the base layer, so the list view draws over it.
                _legendListView._render(surface, state);
            }
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            // Views on any other z-level never report a hit.
            if (_zLevel != zLevel)
            {
                return null;
            }
            PlotElementInfo hit = null;
            if (_legendListView != null)
            {
                // The list view is asked first, so its items win over base items at the same
                // point.
                hit = _legendListView._hitTest(point, zLevel, predicate);
                if (hit != null)
                {
                    return hit;
                }
            }
            return base._hitTest(point, zLevel, predicate);
        }

        public override IRectangle _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            IRectangle original = base._layout(surface, bounds, state);
            if (_legendListView != null)
            {
                // The list view is laid out inside the rectangle the base layer kept, and its size
                // is then taken out of that rectangle.
                _legendListView._layout(surface, original, state);
                // Example: a list 30 high in bounds 300 high gives a ratio of 0.1; if that is
                // below the loaded threshold, top moves down 30 and height shrinks by 30. With
                // zero bounds height the ratio is infinite or NaN, so no vertical shrink happens.
                // Width always shrinks by the list width.
                if ((_legendListView._getRectangle().height / bounds.height) < ChartDataLoader.GetDoubleValue(128))
                {
                    original.Top += _legendListView._getRectangle().height;
                    original.height -= _legendListView._getRectangle().height;
                }
                original.width -= _legendListView._getRectangle().width;
            }
            // The reduced rectangle is returned only when the legend must not overlap the chart;
            // otherwise the original bounds are handed back.
            if (_option().showLegendWithoutOverlappingChart)
            {
                return original;
            }
            return bounds;
        }
    }
}
