namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The font a chart's texts use when no font family is set: the report's default, Arial.
    /// </summary>
    internal static class FontDefaults
    {
        public static string DefaultFontFamily()
        {
            return "Arial";
        }
    }
}
