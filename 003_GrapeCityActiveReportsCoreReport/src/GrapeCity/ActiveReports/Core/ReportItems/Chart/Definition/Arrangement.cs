namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// How the series of a plot are arranged: grouped side by side or stacked.
    /// </summary>
    public enum Arrangement
    {
        Group,
        Stack
    }
}
