/*
 * Padding set per side, each side held as a Dimension rather than as a plain number.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface PaddingOption3
    {
        Dimension bottom { get; set; }
        Dimension left { get; set; }
        Dimension right { get; set; }
        Dimension top { get; set; }
    }
}
