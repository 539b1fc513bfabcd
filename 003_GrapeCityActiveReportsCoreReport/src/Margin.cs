/*
 * Four settable per-side distances; LegendOption3 exposes one as its margin.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface Margin
    {
        double bottom { get; set; }
        double left { get; set; }
        double right { get; set; }
        double top { get; set; }
    }
}
