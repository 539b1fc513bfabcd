/*
 * Line overlay option from the global namespace, with two settable numbers added: endOffset and
 * width.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface LineOverlayOption2 : global::LineOverlayOption
    {
        double endOffset { get; set; }
        double width { get; set; }
    }
}
