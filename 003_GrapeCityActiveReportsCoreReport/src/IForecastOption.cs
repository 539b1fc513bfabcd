/*
 * Two non-nullable doubles, backwardPeriod and forwardPeriod; this is the type of
 * ICartesianOverlay's forecast.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IForecastOption
    {
        double backwardPeriod { get; }
        double forwardPeriod { get; }
    }
}
