namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.ToC
{
    /// <summary>
    /// Tells where the labels (bookmarks) of a laid-out report landed.
    /// </summary>
    public interface IBookmarkService
    {
        /// <summary>The number of the page the label landed on, or -1 when no such label was laid out.</summary>
        int GetPageNumber(string label);
    }
}
