/*
 * A positioned chart option: its placement, position and text style, plus flags for showing the
 * equation and the R-squared value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPositioned : IChartOption
    {
        GrapeCity.DataVisualization.Options.AnnotationPlacement placement { get; }
        GrapeCity.DataVisualization.Options.AnnotationPosition position { get; }
        TextStyle textStyle { get; }
        bool equation { get; }
        bool rSquaredValue { get; }
    }
}
