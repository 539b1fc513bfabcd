using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A page of a fixed page made from the template's page definition.
    /// </summary>
    internal interface IDefinedPage : IPage
    {
        Page Definition { get; }
    }
}
