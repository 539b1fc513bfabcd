namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAxisProvider
    {
        PlotAreaOption _getPlotAreaOption();
    }
}
