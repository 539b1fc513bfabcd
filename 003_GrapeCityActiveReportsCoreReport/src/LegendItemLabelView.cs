/*
 * Measures a legend item's label, resetting the label view before each measurement against the
 * available size.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendItemLabelView : LegendItemLabelViewBase
    {
        public LegendItemLabelView(IView view) : base(view)
        {
        }

        protected override IMeasureInfo MeasureContent(IRenderSurface mm,
            ISize tr)
        {
            ResetLabelView();
            return GetLabelView()._measure(mm, tr);
        }
    }
}
