/*
 * Turns a report item's lengths into whole twips and builds its location, size and bounds from
 * those rounded values.
 */
using System;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Sizes and places of items in layout units (twips).
    /// </summary>
    internal static class LayoutUnits
    {
        /// <summary>
        /// Math.Round rounds halves to even by default, so 0.5 twips gives 0 and 1.5 gives 2.
        /// </summary>
        public static int ToLayoutUnits(Length length) => (int)Math.Round(length.ToTwips());

        public static Point<int> Location(IReportItem item) => new Point<int>(ToLayoutUnits(item.Left), ToLayoutUnits(item.Top));

        public static Size<int> Size(IReportItem item) => new Size<int>(ToLayoutUnits(item.Width), ToLayoutUnits(item.Height));

        /// <summary>
        /// The right edge is the rounded left plus the rounded width, not a rounded right edge.
        /// </summary>
        public static Rect<int> GetBounds(IReportItem item) => new Rect<int>(Location(item), Size(item));
    }
}
