using System.Drawing;
using System.Threading;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A cross-section control as the layout draws it: from the point it starts at in its header section to
    /// the point it ends at in the footer, over every page in between. The two points are virtual controls of
    /// the sections (<see cref="IPositionedControl"/>) that carry this control's identity.
    /// </summary>
    internal abstract class CrossSectionControl
    {
        private static int _identityCounter;

        protected CrossSectionControl(SectionLayout start, SectionLayout end, float lineWeight, LineStyle lineStyle, Color lineColor)
        {
            Identity = Interlocked.Increment(ref _identityCounter);
            Start = start;
            End = end;
            LineWeight = lineWeight;
            LineStyle = lineStyle;
            LineColor = lineColor;
        }

        public int Identity { get; }

        public SectionLayout Start { get; }

        public SectionLayout End { get; }

        public float LineWeight { get; }

        public LineStyle LineStyle { get; }

        public Color LineColor { get; }

        /// <summary>Draws the part of the control between the two points (inches on the page).</summary>
        public void Render(Page page, PointF top, PointF bottom, bool isStart, bool isEnd)
        {
            if (LineStyle == LineStyle.None || LineStyle == LineStyle.Transparent)
                return;
            page.ForeColor = LineColor;
            page.PenStyle = (PenStyles)(byte)LineStyle;
            page.PenWidth = (short)LineWeight;
            Draw(page, top, bottom, isStart, isEnd);
        }

        protected abstract void Draw(Page page, PointF top, PointF bottom, bool isStart, bool isEnd);
    }
}
