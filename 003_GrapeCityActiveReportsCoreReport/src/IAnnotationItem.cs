/*
 * An IChartOption with read-only text, label, type, offset, pointPath, placement, position, style
 * and text style, plus a nullable angle and width. display and rules are the only settable
 * members, so they can be changed after the option is built.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IAnnotationItem : IChartOption
    {
        double? angle { get; }
        OverlayDisplay? display { get; set; }
        string offset { get; }
        string label { get; }
        GrapeCity.DataVisualization.Options.Placement placement { get; }
        string pointPath { get; }
        GrapeCity.DataVisualization.Options.AnnotationPosition position { get; }
        List<OverlayRule> rules { get; set; }
        BackgroundStyle style { get; }
        string text { get; }
        string type { get; }
        double? width { get; }
        TextStyle textStyle { get; }
    }
}
