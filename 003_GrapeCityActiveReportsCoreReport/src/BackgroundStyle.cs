/*
 * Fill and stroke settings of a background: fill color and opacity, stroke color, dash pattern,
 * opacity and width, with the numbers nullable.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface BackgroundStyle : IChartOption
    {
        IColorOption fill { get; set; }
        double? fillOpacity { get; set; }
        IColorOption stroke { get; set; }
        string strokeDasharray { get; set; }
        double? strokeOpacity { get; set; }
        double? strokeWidth { get; set; }
    }
}
