/*
 * The two percentile kinds, Exclusive and INC, that can be chosen.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    public enum PercentileType
    {
        Exclusive,
        INC
    }
}
