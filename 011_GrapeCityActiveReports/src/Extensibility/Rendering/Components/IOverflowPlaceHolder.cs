namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A place on a page (by its name) where an item's content that does not fit its own frame goes on.
    /// </summary>
    public interface IOverflowPlaceHolder : IReportItem
    {
    }
}
