/*
 * Converts between System.Drawing colors and HTML-style hex strings, writing six hex digits for
 * opaque colors and eight ARGB digits for any other alpha.
 */
using System;
using GrapeCity.ActiveReports.Rdl.Tools;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal static class ColorConverter
  {
    public static string ToRgbString(System.Drawing.Color color)
        {
            if (color.A == 255)
            {
                return String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            }

            // ToArgb packs alpha first, so red at alpha 128 becomes #80FF0000, not the CSS-style
            // #RRGGBBAA order.
            return String.Format("#{0:X8}", color.ToArgb());
        }

        public static System.Drawing.Color ToColor(string color)
        {
            if (!string.IsNullOrEmpty(color))
                return System.Drawing.ColorTranslator.FromHtml(color);
            else
                return System.Drawing.Color.Transparent;
        }
  }
}
