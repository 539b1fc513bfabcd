/*
 * Parallel settings of a plot option, holding the parallel axis option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ParallelOption
    {
        global::ParallelAxisOption axis { get; set; }
    }
}
