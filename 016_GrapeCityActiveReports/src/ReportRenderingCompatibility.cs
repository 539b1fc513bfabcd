using GrapeCity.ActiveReports.Document;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// The rendering of earlier versions a report can keep: the one of version 16 is the GDI mode.
    /// </summary>
    internal static class ReportRenderingCompatibility
    {
        public const CompatibilityModes ActiveReports16 = CompatibilityModes.GDI;
    }
}
