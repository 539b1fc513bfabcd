using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// What rendering extensions ask of every report.
    /// </summary>
    public static class ReportExtensions
    {
        /// <summary>
        /// The rules by which the report's text is broken into lines: the report's
        /// <see cref="LineBreakingAlgorithm"/> service when it gives one, else the default rules.
        /// </summary>
        public static LineBreakingAlgorithm GetLineBreaking(this IReport report) =>
            report.GetService(typeof(LineBreakingAlgorithm)) is LineBreakingAlgorithm lineBreaking ? lineBreaking : default;
    }
}
