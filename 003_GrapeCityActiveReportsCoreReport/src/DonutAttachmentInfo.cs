/*
 * A plain data holder for a donut slice's center, radii, angles and axis orientation, filled by
 * AttachmentAgentImpl from a point view's computed donut shape.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DonutAttachmentInfo
    {
        public IPoint center { get; set; }
        public double radius { get; set; }
        public double innerRadius { get; set; }
        public double startAngle { get; set; }
        public double sweep { get; set; }
        public bool swapAxes { get; set; }
        public bool xReversed { get; set; }
        public bool yReversed { get; set; }
    }
}
