namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// The kinds of item actions.
    /// </summary>
    public enum ActionType
    {
        None,
        Hyperlink,
        BookmarkLink,
        Drillthrough
    }
}
