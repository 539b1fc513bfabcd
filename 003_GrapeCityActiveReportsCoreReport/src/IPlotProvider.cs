namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPlotProvider
    {
        IChartConfig _getDvConfigOption();
    }
}
