using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A box from its header section to its footer: its sides on every page it spans, its top where it starts
    /// and its bottom where it ends (or at the page's cut when the border is closed there).
    /// </summary>
    internal sealed class CrossSectionBox2 : CrossSectionControl
    {
        private readonly float _width;
        private readonly Color _backColor;
        private readonly bool _closeBorder;

        public CrossSectionBox2(SectionLayout start, SectionLayout end, float width, float defaultRadius, float? topLeft, float? topRight,
            float? bottomRight, float? bottomLeft, float lineWeight, LineStyle lineStyle, Color lineColor, Color backColor, bool closeBorder)
            : base(start, end, lineWeight, lineStyle, lineColor)
        {
            _width = width;
            _backColor = backColor;
            _closeBorder = closeBorder;
        }

        protected override void Draw(Page page, PointF top, PointF bottom, bool isStart, bool isEnd)
        {
            float left = top.X, right = top.X + _width;
            if (_backColor.A != 0)
            {
                page.BackColor = _backColor;
                page.FillRect(left, top.Y, _width, bottom.Y - top.Y);
            }
            page.DrawLine(left, top.Y, left, bottom.Y);
            page.DrawLine(right, top.Y, right, bottom.Y);
            if (isStart || _closeBorder)
                page.DrawLine(left, top.Y, right, top.Y);
            if (isEnd || _closeBorder)
                page.DrawLine(left, bottom.Y, right, bottom.Y);
        }
    }
}
