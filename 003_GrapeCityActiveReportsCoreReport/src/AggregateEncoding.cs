/*
 * A chart field encoding that may carry an aggregate, null when none is given, and a sort order.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface AggregateEncoding : IFieldLabel, IChartOption
    {
        Aggregate? aggregate { get; set; }
        ISortOrder sort { get; set; }
    }
}
