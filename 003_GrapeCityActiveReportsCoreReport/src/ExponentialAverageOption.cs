namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ExponentialAverageOption
    {
        double? period { get; }
    }
}
