namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Where a page break goes: before a layout or after it.
    /// </summary>
    internal enum BreakLocation
    {
        Start,
        End
    }
}
