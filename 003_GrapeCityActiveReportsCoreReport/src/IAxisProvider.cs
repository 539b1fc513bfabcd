/*
 * Contract with one method, _getDvConfigOption, that returns an IChartConfig.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAxisProvider
    {
        IChartConfig _getDvConfigOption();
    }
}
