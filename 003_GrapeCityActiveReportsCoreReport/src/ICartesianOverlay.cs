namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ICartesianOverlay
    {
        IForecastOption forecast { get; }
        double? intercept { get; }
        double order { get; }
    }
}
