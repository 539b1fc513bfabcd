using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface BackgroundStyle
    {
        IColorOption fill { get; set; }
        double? fillOpacity { get; set; }
        JsonElement? option();
        IColorOption stroke { get; set; }
        string strokeDasharray { get; set; }
        double? strokeOpacity { get; set; }
        double? strokeWidth { get; set; }
    }
}
