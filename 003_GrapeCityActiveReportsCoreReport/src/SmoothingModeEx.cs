namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// How a canvas smooths the edges of what it draws.
    /// </summary>
    public enum SmoothingModeEx
    {
        Default,
        None,
        AntiAlias
    }
}
