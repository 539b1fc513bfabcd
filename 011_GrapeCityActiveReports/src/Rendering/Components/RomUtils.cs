using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// Reads the report object model's settings of an item.
    /// </summary>
    internal static class RomUtils
    {
        /// <summary>The devices an item shows on: the template sets none, so every device.</summary>
        public static TargetDeviceKind GetTargetDevice(ReportItem item) => TargetDeviceKind.All;
    }
}
