namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// The laid-out report: its pages, and the metadata (table of contents, bookmarks) gathered
    /// while laying it out.
    /// </summary>
    public interface ILayoutTree
    {
        int PageCount { get; }

        ILayoutPage this[int pageIndex] { get; }

        IMetadataDictionary MetadataDictionary { get; }
    }
}
