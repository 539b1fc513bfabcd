/*
 * Read-only pair of an AnnotationPosition and a Placement, both non-nullable enum values.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAnnotationPlacementOption
    {
        GrapeCity.DataVisualization.Options.AnnotationPosition position { get; }
        GrapeCity.DataVisualization.Options.Placement placement { get; }
    }
}
