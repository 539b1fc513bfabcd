namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IBarPlotDefinition : ICartesianPlotDefinition
    internal interface IBarPlotDefinition : IBarChartModel
    {
    }
}
