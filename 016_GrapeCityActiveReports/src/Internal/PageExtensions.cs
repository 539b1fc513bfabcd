using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Pages of a section report's document while the report runs.
    /// </summary>
    internal static class PageExtensions
    {
        /// <summary>
        /// Tells the document's page cache that the page was drawn on after it was output (a fix-up). The pages of
        /// the document are kept in memory as they are drawn, so there is no copy to renew.
        /// </summary>
        public static void RefreshPageInTheCache(this Page page)
        {
        }
    }
}
