/*
 * A gradient option: an enabled flag, a palette given as strings and an optional unit, all
 * read-only.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface Gradient
    {
        bool enabled { get; }
        System.Collections.Generic.List<string> palette { get; }
        System.Nullable<double> unit { get; }
    }
}
