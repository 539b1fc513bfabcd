namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Keeps a label inside the plot area: a label rectangle that reaches past the bounds is moved back in by
    // translating its view (which moves the rectangle with it). A label wider or taller than the bounds is aligned
    // to their left or top edge.
    internal class LabelAdjustmentPolicy : ILabelAdjuster
    {
        private static readonly LabelAdjustmentPolicy _default = new LabelAdjustmentPolicy();

        public static ILabelAdjuster _defaultLabelAdjustmentPolicy()
        {
            return _default;
        }

        public void adjustLabel(IShapeView refView, IRectangle rect, IRectangle bounds)
        {
            if (refView == null || rect == null || bounds == null)
            {
                return;
            }
            double dx = 0, dy = 0;
            if (rect.right > bounds.right)
            {
                dx = bounds.right - rect.right;
            }
            if (rect.Left + dx < bounds.Left)
            {
                dx = bounds.Left - rect.Left;
            }
            if (rect.bottom > bounds.bottom)
            {
                dy = bounds.bottom - rect.bottom;
            }
            if (rect.Top + dy < bounds.Top)
            {
                dy = bounds.Top - rect.Top;
            }
            if (dx != 0 || dy != 0)
            {
                refView._translate(dx, dy);
            }
        }
    }
}
