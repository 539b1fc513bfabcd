using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Overflow of items on fixed pages.
    /// </summary>
    internal static class OverflowItems
    {
        /// <summary>The item as one whose content can go on in placeholders; null when it cannot.</summary>
        public static IOverflowItem AsOverflowItem(IReportItem item) => item as IOverflowItem;
    }
}
