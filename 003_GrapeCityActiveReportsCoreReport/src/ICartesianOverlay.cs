/*
 * Extends TrendlineOption with forecast settings, a nullable intercept and a non-nullable order.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ICartesianOverlay : TrendlineOption
    {
        IForecastOption forecast { get; }
        double? intercept { get; }
        double order { get; }
    }
}
