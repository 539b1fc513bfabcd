/*
 * An overlay rule holds a type, a condition kept as text, and the list of actions it carries.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface OverlayRule
    {
        List<ActionDefinition> actions { get; set; }
        string condition { get; set; }
        string type { get; set; }
    }
}
