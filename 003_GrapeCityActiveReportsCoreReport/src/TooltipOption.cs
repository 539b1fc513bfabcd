/*
 * Declares what a chart tooltip is read from: raw JSON options, a settable scope, a template, and
 * background and text styles.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface TooltipOption
    {
        JsonElement? option();
        string scope { get; set; }
        BackgroundStyle style { get; }
        string template { get; }
        TextStyle textStyle { get; }
    }
}
