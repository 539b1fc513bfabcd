/*
 * Extends IAnnotation2 with read-only members: groupName, text, a nullable angle and width, a text
 * style, a symbol, and three AnnotationAlign values, of which only groupAlign can be unset.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAnnotationGroup : IAnnotation2
    {
        string groupName { get; }
        string text { get; }
        double? angle { get; }
        double? width { get; }
        TextStyle textStyle { get; }
        IMarkerOptions symbol { get; }
        GrapeCity.DataVisualization.Options.AnnotationAlign? groupAlign { get; }
        GrapeCity.DataVisualization.Options.AnnotationAlign hAlign { get; }
        GrapeCity.DataVisualization.Options.AnnotationAlign vAlign { get; }
    }
}
