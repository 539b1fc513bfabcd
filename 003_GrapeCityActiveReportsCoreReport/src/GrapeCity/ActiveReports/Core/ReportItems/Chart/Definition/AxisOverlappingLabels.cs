/*
 * Two choices for overlapping axis labels: Auto or Show.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    public enum AxisOverlappingLabels
    {
        Auto, Show
    }
}
