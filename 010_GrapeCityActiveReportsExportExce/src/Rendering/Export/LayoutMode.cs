namespace GrapeCity.ActiveReports.Rendering.Export
{
    /// <summary>
    /// How an Excel export lays the report's pages out on its worksheets.
    /// </summary>
    public enum LayoutMode
    {
        /// <summary>Page by page: each page keeps its header and footer, and a page break starts the next one.</summary>
        Document,
        /// <summary>As one list: the page bodies follow each other, under the first page's header and above the last page's footer.</summary>
        Worksheet
    }
}
