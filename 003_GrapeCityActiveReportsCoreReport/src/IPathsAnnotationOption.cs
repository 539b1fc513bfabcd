/*
 * A paths annotation that extends IAnnotation2 with a width, a height, an optional angle, a list
 * of path strings, a join string, and the fill type, line cap and line join used to draw them.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPathsAnnotationOption : IAnnotation2
    {
        double width { get; }
        double height { get; }
        double? angle { get; }
        System.Collections.Generic.List<string> path { get; }
        string join { get; }
        GrapeCity.DataVisualization.Options.PathFillType fillType { get; }
        GrapeCity.DataVisualization.Options.LineCap lineCap { get; }
        GrapeCity.DataVisualization.Options.LineJoin lineJoin { get; }
    }
}
