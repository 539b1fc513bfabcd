/*
 * Fully settable chart option fields: waterfall connector settings, a list of cluster bar groups,
 * and nullable doubles for bottomWidth, topWidth, neckHeight, width and overlap.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IChartOptionsSerializable
    {
        IConnectorSettings waterfall { get; set; }
        double? bottomWidth { get; set; }
        double? topWidth { get; set; }
        double? neckHeight { get; set; }
        double? width { get; set; }
        double? overlap { get; set; }
        List<IClusterBar> groups { get; set; }
    }
}
