/*
 * Declares an annotation with a width, a height and an optional angle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ChartOverlay : IAnnotation2
    {
        double width { get; }
        double height { get; }
        double? angle { get; }
    }
}
