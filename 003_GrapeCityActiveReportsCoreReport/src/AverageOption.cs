namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface AverageOption
    {
        IForecastOption forecast { get; }
    }
}
