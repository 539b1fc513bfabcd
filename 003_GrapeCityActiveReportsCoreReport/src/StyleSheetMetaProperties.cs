namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Keys of the values that conditional formatting rules store for a view.
    /// </summary>
    internal static class StyleSheetMetaProperties
    {
        public const string symbolShape = "symbolShape";
    }
}
