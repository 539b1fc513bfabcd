/*
 * Declares on ILegend2 a settable nullable LegendPosition named position.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial interface ILegend2
    {
        System.Nullable<GrapeCity.DataVisualization.Options.LegendPosition> position { get; set; }
    }
}
