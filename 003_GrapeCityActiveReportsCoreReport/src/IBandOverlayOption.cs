/*
 * Extends TrendlineOption with one nullable double, period.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IBandOverlayOption : TrendlineOption
    {
        double? period { get; }
    }
}
