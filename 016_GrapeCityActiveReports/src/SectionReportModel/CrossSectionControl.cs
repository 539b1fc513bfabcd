using System.Drawing;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A control that spans from a header section to its footer: it starts at a point of the header and ends
    /// at a point of the footer (inches in each section), drawn over the sections between.
    /// </summary>
    public abstract class CrossSectionControl : ARControl
    {
        public PointF Start { get; set; }

        public PointF End { get; set; }

        public Color LineColor { get; set; } = Color.Black;

        public float LineWeight { get; set; } = 1;

        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
    }
}
