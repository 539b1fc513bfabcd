/*
 * Converts a FontInfo into the section document's font type, keeping family and size and folding
 * weight, decoration and style into one combined style flags value.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Core;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
    internal static class FontConversion
    {
        public static Document.Drawing.Font ToGcDoc(this FontInfo fontInfo) =>
            new Document.Drawing.Font(fontInfo.Family, fontInfo.Size,
                DegenerateStyle(fontInfo.Family, fontInfo.Style, fontInfo.Weight, fontInfo.Decoration));

        /// <summary>
        /// Builds the flags incrementally from Regular, so several effects can combine; for
        /// example, weight 700 with underline and strikethrough gives Bold, Strikeout and Underline
        /// together.
        /// </summary>
        private static GrapeCity.ActiveReports.Document.Drawing.FontStyle DegenerateStyle(
            string familyName, GrapeCity.ActiveReports.Drawing.FontStyle style,
            GrapeCity.ActiveReports.Drawing.FontWeight weight, GrapeCity.ActiveReports.Drawing.FontDecoration decoration)
        {
            var backendStyle = Document.Drawing.FontStyle.Regular;

            // Weight 600 or above counts as bold, so 500 stays regular while 600 and 700 become
            // bold.
            if ((int)weight >= 600)
            {
                backendStyle |= Document.Drawing.FontStyle.Bold;
            }
            if ((decoration & FontDecoration.Strikethrough) > 0)
            {
                backendStyle |= Document.Drawing.FontStyle.Strikeout;
            }
            if ((decoration & FontDecoration.Underline) > 0)
            {
                backendStyle |= Document.Drawing.FontStyle.Underline;
            }
            // Only the Italic style value sets the italic flag; any other style value leaves it
            // off.
            if (style == GrapeCity.ActiveReports.Drawing.FontStyle.Italic)
            {
                backendStyle |= Document.Drawing.FontStyle.Italic;
            }

            return backendStyle;
        }
    }
}
