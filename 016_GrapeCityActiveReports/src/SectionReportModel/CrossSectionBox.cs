using System.Drawing;
using GrapeCity.ActiveReports.Controls;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A box from a header section to its footer, with rounded corners and a background.
    /// </summary>
    public class CrossSectionBox : CrossSectionControl
    {
        public CornersRadius Radius { get; set; } = new CornersRadius();

        public Color BackColor { get; set; } = Color.Transparent;

        public bool CloseBorder { get; set; } = true;

        /// <summary>Puts the start at the top left and the end at the bottom right of the box.</summary>
        internal void VerifyPositions()
        {
            var start = Start;
            var end = End;
            Start = new PointF(System.Math.Min(start.X, end.X), start.Y);
            End = new PointF(System.Math.Max(start.X, end.X), end.Y);
        }
    }
}
