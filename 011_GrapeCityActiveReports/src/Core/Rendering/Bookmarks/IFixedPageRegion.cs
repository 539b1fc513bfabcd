using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A region of a fixed page: a frame holding an item whose content flows on into the region's
    /// overflow placeholders; the items in it are laid out over its whole frame. The template model
    /// has no such region, so nothing makes one yet.
    /// </summary>
    internal interface IFixedPageRegion : IReportItem, IOverflowItem
    {
        /// <summary>Whether the frame takes the size of its content.</summary>
        bool FitContent { get; }

        IReportItem ReportItem { get; }
    }
}
