using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface PaddingOption3
    {
        Dimension bottom { get; }
        Dimension left { get; }
        Dimension right { get; }
        Dimension top { get; }
    }
}
