/*
 * Declares a sankey plot's settable configuration: flow and node settings, start angle, sweep and
 * optional inner radius, plus optional lists of data labels and tooltips.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface SankeyConfig
    {
        ISankeyFlow flow { get; set; }
        double? innerRadius { get; set; }
        double sweep { get; set; }
        double startAngle { get; set; }
        SankeyNodeConfig node { get; set; }
        List<DataLabelOptions2>? text { get; set; }
        List<TooltipOption>? tooltip { get; set; }
    }
}
