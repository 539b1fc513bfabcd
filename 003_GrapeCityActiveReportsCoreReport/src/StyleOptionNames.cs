namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names of the style options that a text annotation's default style takes its fill and stroke from.
    /// </summary>
    internal static class StyleOptionNames
    {
        public const string fillStyle = "fillStyle";
        public const string fontFamily = "fontFamily";
    }
}
