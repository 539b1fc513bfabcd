/*
 * Supplies the plot area option through a single getter, _getPlotAreaOption.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPlotProvider
    {
        PlotAreaOption _getPlotAreaOption();
    }
}
