using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A table as a fixed page lays it out: whether it fills the rest of its frame with blank rows.
    /// </summary>
    internal interface IFixedPageTable : IReportItem
    {
        RepeatBlankRows RepeatBlankRows { get; }
    }
}
