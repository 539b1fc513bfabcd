/*
 * Wraps a legend item view and hands measuring, laying out, drawing and hit testing to it inside
 * the legend's content frame.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorBarContentView : LegendContentView
    {
        private readonly LegendItemViewBase __contentView;

        public ColorBarContentView(ILegendView plugin, LegendItemViewBase axisView)
            : base(plugin)
        {
            this.__contentView = axisView;
        }

        public override IMeasureInfo _measure(IRenderSurface context, ISize availableSize)
        {
            return this.__contentView._measure(context, availableSize);
        }

        protected override void DrawOverlay(IRenderSurface canvas, IRectangle rect, IRenderState context)
        {
            // The base overlay is drawn first so the wrapped view renders on top of it.
            base.DrawOverlay(canvas, rect, context);
            this.__contentView._render(canvas, context);
        }

        protected override PlotElementInfo HitTestOffset(IPoint point, int distance, IPredicate<PlotElementInfo> source)
        {
            // The wrapped view gets the first chance at a hit, and the base test runs only when it
            // finds nothing.
            var result = this.__contentView._hitTest(point, distance, source);
            if (result != null)
            {
                return result;
            }
            return base.HitTestOffset(point, distance, source);
        }

        protected override void LayoutChildren(IRenderSurface context, IRectangle contentRect, IRenderState clientContext)
        {
            // Only the wrapped view is laid out, into the content rectangle, and the base layout
            // is not called.
            this.__contentView._layout(contentRect);
        }
    }
}
