/*
 * Adds no members to IHierarchicalPlotDefinition; implementers differ from it by type only.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ISunburstPlotDefinition : IHierarchicalPlotDefinition
    {
    }
}
