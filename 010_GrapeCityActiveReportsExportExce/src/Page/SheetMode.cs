namespace GrapeCity.ActiveReports.Export.Excel.Page
{
    /// <summary>
    /// How the report's pages are spread over worksheets.
    /// </summary>
    public enum SheetMode
    {
        /// <summary>All pages, one below the other, on one worksheet.</summary>
        SingleSheet,
        /// <summary>Each page on a worksheet of its own.</summary>
        OneSheetPerPage,
        /// <summary>All pages, one below the other, on one worksheet (the program's exports name that sheet after the file).</summary>
        AllPages
    }
}
