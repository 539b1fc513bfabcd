/*
 * Draws one page's part of a line that runs from a header section to its footer. It runs after the
 * base Render has set the pen color, style and width and has skipped None and Transparent styles.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A vertical line from its header section to its footer.
    /// </summary>
    internal sealed class CrossSectionLine2 : CrossSectionControl
    {
        public CrossSectionLine2(SectionLayout start, SectionLayout end, float lineWeight, LineStyle lineStyle, Color lineColor)
            : base(start, end, lineWeight, lineStyle, lineColor)
        {
        }

        protected override void Draw(Page page, PointF top, PointF bottom, bool isStart, bool isEnd)
        {
            // The line stays vertical at top.X; only the Double style takes DrawDoubleLine.
            if (LineStyle == LineStyle.Double)
                page.DrawDoubleLine(top.X, top.Y, top.X, bottom.Y);
            else
                page.DrawLine(top.X, top.Y, top.X, bottom.Y);
        }
    }
}
