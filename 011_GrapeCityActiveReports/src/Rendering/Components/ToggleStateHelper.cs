using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// Whether an item's toggle item was clicked, so that it shows the other way than its Hidden says.
    /// </summary>
    internal static class ToggleStateHelper
    {
        public static bool IsToggleStateChanged(IDataScope dataScope, IReportRenderingContext context, ReportItem item, string toggleItem) =>
            context.IsToggled(toggleItem);
    }
}
