/*
 * Writes padding values onto a report style as point strings, e.g. 4 becomes "4pt"; the
 * single-value overload applies one padding to all four sides.
 */
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class StyleExtensions
    {
        /// <summary>
        /// Arguments run left, right, top, bottom.
        /// </summary>
        public static void SetPaddings(this Style style, int left, int right, int top, int bottom)
        {
            style.PaddingLeft = $"{left}pt";
            style.PaddingRight = $"{right}pt";
            style.PaddingTop = $"{top}pt";
            style.PaddingBottom = $"{bottom}pt";
        }

        public static void SetPaddings(this Style style, int padding)
        {
            style.SetPaddings(padding, padding, padding, padding);
        }
    }
}
