/*
 * Declares a dimension: its raw JSON option, the kind of value it holds, and a settable number.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface Dimension
    {
        JsonElement? option();
        ValueOptionType type { get; }
        double value { get; set; }
    }
}
