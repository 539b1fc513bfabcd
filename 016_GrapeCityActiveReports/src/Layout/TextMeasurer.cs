/*
 * Computes the height, in twips, that a text box's formatted value needs at a given width: it
 * formats the value as a RuntimeTextBox does, reads font and padding from a RuntimeStyle in the
 * same scope, and measures with one shared point-unit Graphics.
 */
using System;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// Measures the text of a text box with its real font (through System.Drawing), wrapped to the
    /// box's width: the height it needs, in twips, its top and bottom padding included.
    /// </summary>
    internal static class TextMeasurer
    {
        private static readonly string[] BoldWeights = { "SemiBold", "Bold", "ExtraBold", "Heavy", "Bolder", "600", "700", "800", "900" };
        /// <summary>
        /// One Graphics shared by every call; the lock below serializes its use.
        /// </summary>
        private static readonly Graphics Measuring = CreateGraphics();

        private static Graphics CreateGraphics()
        {
            var graphics = Graphics.FromImage(new Bitmap(1, 1));
            graphics.PageUnit = GraphicsUnit.Point;
            return graphics;
        }

        public static float Height(PageReportModel.TextBox textBox, DataScope scope, float widthTwips)
        {
            var text = new RuntimeTextBox(textBox, scope).ContentValue;
            // Empty text needs no height, and its padding is not added.
            if (string.IsNullOrEmpty(text))
                return 0;
            var style = new RuntimeStyle(textBox.Style, scope);
            var fontStyle = BoldWeights.Contains(style.FontWeight, StringComparer.OrdinalIgnoreCase) ? FontStyle.Bold : FontStyle.Regular;
            if (string.Equals(style.FontStyle, "Italic", StringComparison.OrdinalIgnoreCase))
                fontStyle |= FontStyle.Italic;
            var size = style.FontSize.IsUndefined ? 10f : (float)style.FontSize.ToPoints();
            // Twips are twentieths of a point: a 2880-twip box with 40-twip side padding wraps at
            // (2880-40-40)/20 = 140 points, never under 1.
            var width = Math.Max(1, (widthTwips - style.PaddingLeft.ToTwips() - style.PaddingRight.ToTwips()) / 20);
            using (var font = new Font(string.IsNullOrEmpty(style.FontFamily) ? "Arial" : style.FontFamily, size, fontStyle, GraphicsUnit.Point))
            {
                // The height comes back in points, so times 20 gives twips: 12 points with 40-twip
                // top and bottom padding gives 240 + 80 = 320.
                lock (Measuring)
                    return Measuring.MeasureString(text, font, (int)Math.Ceiling(width)).Height * 20 + style.PaddingTop.ToTwips() + style.PaddingBottom.ToTwips();
            }
        }
    }
}
