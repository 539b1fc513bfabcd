/*
 * Builds one rectangle path from the area's bounds and uses it twice: it fills the path with the
 * background, then strokes it with the border, so the border lies over the fill. Each pass runs
 * only when its flag is set and a style value asks for it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Draws the frame of a laid-out report item: the background color of its style, and its border
    /// (the style's default border color, width and style).
    /// </summary>
    internal static class GraphicalUtils
    {
        public static void RenderFrame(GraphicsRenderContext context, ILayoutArea area, bool background, bool borders)
        {
            // A missing report item or style means nothing is drawn.
            var style = area.ReportItem?.Style;
            if (style == null)
                return;
            var bounds = new RectangleF(area.Left, area.Top, area.Width, area.Height);
            // An empty color, or Transparent in any letter case, skips the fill.
            if (background && !string.IsNullOrEmpty(style.BackgroundColor) && !style.BackgroundColor.Equals("Transparent", System.StringComparison.OrdinalIgnoreCase))
            {
                using (var path = new GraphicsPath())
                {
                    path.AddRectangle(bounds);
                    context.Canvas.FillPath(ColorTranslator.FromHtml(style.BackgroundColor), path);
                }
            }
            var borderStyle = style.DefaultBorderStyle;
            if (borders && !string.IsNullOrEmpty(borderStyle) && !borderStyle.Equals("None", System.StringComparison.OrdinalIgnoreCase))
            {
                // An unset border width gives 15; a set width is converted with ToTwips.
                var width = style.DefaultBorderWidth.IsEmpty ? 15f : style.DefaultBorderWidth.ToTwips();
                // No border color means black.
                var color = string.IsNullOrEmpty(style.DefaultBorderColor) ? Color.Black : ColorTranslator.FromHtml(style.DefaultBorderColor);
                // Dashed gives a 3-on, 3-off pattern and Dotted a 1-on, 1-off pattern; any other
                // style passes null.
                float[] dashes = borderStyle.Equals("Dashed", System.StringComparison.OrdinalIgnoreCase) ? new[] { 3f, 3f }
                    : borderStyle.Equals("Dotted", System.StringComparison.OrdinalIgnoreCase) ? new[] { 1f, 1f } : null;
                using (var path = new GraphicsPath())
                {
                    path.AddRectangle(bounds);
                    context.Canvas.DrawPath(color, width, dashes, path);
                }
            }
        }
    }
}
