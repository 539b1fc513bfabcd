/*
 * Declares an overlay condition option: a replaceable list of overlay rules, a type name and an
 * optional display mode.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ConditionOption : IChartOption
    {
        List<OverlayRule> rules { get; set; }
        string type { get; }
        GrapeCity.DataVisualization.Options.OverlayDisplay? display { get; }
    }
}
