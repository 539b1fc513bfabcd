namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Definition of a high-low plot (HiLoPlotDefinition): a cartesian plot definition its plot view is built from.
    internal interface IHiLoSeriesDefinition : ICartesianPlotDefinition
    {
    }
}
