/*
 * Axis line marker whose content rendering opens a transform on the surface and restores it,
 * drawing nothing between.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisLineView : AxisLineMarker
    {
        public AxisLineView(IAxisView parent) : base(parent)
        {
        }

        protected override void RenderContent(IRenderSurface r, IRenderState param)
        {
            r.beginTransform();

            r.restoreTransform();
        }
    }
}
