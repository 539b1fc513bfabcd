/*
 * Declares a plot's option: name, type, configuration, encodings and points, all read-only except
 * the data string, which can be reassigned.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface PlotOption2
    {
        PlotConfigOption config { get; }
        string data { get; set; }
        IEncodingsOption encodings { get; }
        string name { get; }
        IPlotPointsOption points { get; }
        string type { get; }
    }
}
