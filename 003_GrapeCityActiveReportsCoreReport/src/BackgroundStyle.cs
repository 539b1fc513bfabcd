using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface BackgroundStyle
    {
        IColorOption fill { get; }
        double? fillOpacity { get; }
        JsonElement? option();
        IColorOption stroke { get; }
        string strokeDasharray { get; }
        double? strokeOpacity { get; }
        double? strokeWidth { get; }
    }
}
