/*
 * A trendline option that adds only an optional numeric period.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ExponentialAverageOption : TrendlineOption
    {
        double? period { get; }
    }
}
