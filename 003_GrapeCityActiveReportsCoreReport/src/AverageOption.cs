/*
 * Trendline option that also exposes a read-only forecast option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface AverageOption : TrendlineOption
    {
        IForecastOption forecast { get; }
    }
}
