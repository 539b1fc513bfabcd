/*
 * Shape of a chart action: the element it targets and its list of property definitions.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ActionDefinition
    {
        List<PropertyDefinition> properties { get; set; }
        string targetElement { get; set; }
    }
}
