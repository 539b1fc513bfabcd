using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// The base of the content ranges a layout hands its areas.
    /// </summary>
    internal abstract class ContentRangeBase : IContentRange
    {
    }
}
