using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// The room for content on a page of a fixed page: its size less its margins; undefined when the
    /// page has no size of its own.
    /// </summary>
    internal static class PageContentSize
    {
        public static Length GetContentWidth(IDefinedPage page) =>
            page.Definition.Width.IsUndefined ? Length.Empty : page.Definition.Width - page.Definition.LeftMargin - page.Definition.RightMargin;

        public static Length GetContentHeight(IDefinedPage page) =>
            page.Definition.Height.IsUndefined ? Length.Empty : page.Definition.Height - page.Definition.TopMargin - page.Definition.BottomMargin;
    }
}
