using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;

namespace GrapeCity.ActiveReports.Configuration
{
    /// <summary>
    /// Settings of the reporting configuration that text layout reads.
    /// </summary>
    internal static class SettingsExtensions
    {
        /// <summary>How lines of text are broken: the default algorithm.</summary>
        public static LineBreakingAlgorithm LineBreaking => default(LineBreakingAlgorithm);
    }
}
