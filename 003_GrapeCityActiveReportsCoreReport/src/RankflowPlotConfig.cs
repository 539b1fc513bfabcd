using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The text option of a rankflow label: a data label option with the label's size.
    internal interface RankflowPlotConfig : DataLabelOptions2
    {
        double? height { get; set; }
        bool showNullRankflowLabel { get; set; }
        double? width { get; set; }
    }
}
