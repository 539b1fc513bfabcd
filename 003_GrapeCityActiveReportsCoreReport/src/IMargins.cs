/*
 * Margins given as bottom, left, right and top doubles, with option() returning a nullable
 * JsonElement.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IMargins
    {
        double bottom { get; }
        double left { get; }
        double right { get; }
        double top { get; }
        JsonElement? option();
    }
}
