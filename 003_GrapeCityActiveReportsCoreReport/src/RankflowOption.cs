/*
 * Declares read-only rankflow sizes: column, row and separation spacing, height and width, each
 * nullable so an unset value stays distinct from zero.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface RankflowOption
    {
        double? columnSpace { get; }
        double? height { get; }
        double? rowSpace { get; }
        double? separationSpace { get; }
        double? width { get; }
    }
}
