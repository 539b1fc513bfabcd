using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Drawing of section report borders on a page's canvas.
    /// </summary>
    internal static class DrawCanvasExtensions
    {
        /// <summary>
        /// Draws each side of the border that has a line style as a filled band of the line's width (points)
        /// along that side of the rectangle (inches), in the side's color.
        /// </summary>
        public static void DrawBorder(this DrawCanvas canvas, Border border, float x, float y, float width, float height)
        {
            if (border == null)
                return;
            var saved = canvas.BackColor;
            void Side(BorderLineStyle style, Color color, float left, float top, float w, float h)
            {
                if (style == BorderLineStyle.None)
                    return;
                canvas.BackColor = color;
                canvas.FillRect(left, top, w, h);
            }
            float Thickness(BorderLineStyle style) => Border.GetBorderLineWidth(style, 1) / 72f;
            float t = Thickness(border.TopStyle), b = Thickness(border.BottomStyle), l = Thickness(border.LeftStyle), r = Thickness(border.RightStyle);
            Side(border.TopStyle, border.TopColor, x - l / 2, y - t / 2, width + (l + r) / 2, t);
            Side(border.BottomStyle, border.BottomColor, x - l / 2, y + height - b / 2, width + (l + r) / 2, b);
            Side(border.LeftStyle, border.LeftColor, x - l / 2, y - t / 2, l, height + (t + b) / 2);
            Side(border.RightStyle, border.RightColor, x + width - r / 2, y - t / 2, r, height + (t + b) / 2);
            canvas.BackColor = saved;
        }
    }
}
