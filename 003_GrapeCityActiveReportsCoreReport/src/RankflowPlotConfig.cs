using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface RankflowPlotConfig
    {
        IFormat format { get; }
        double? height { get; set; }
        double? maxWidth { get; set; }
        JsonElement? option();
        bool showNullRankflowLabel { get; set; }
        string template { get; }
        double? width { get; set; }
    }
}
