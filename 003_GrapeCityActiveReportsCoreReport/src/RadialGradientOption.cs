/*
 * Declares a radial gradient color option extending IColorOption: color stops, extent keyword,
 * position list and color option type, all read-only, plus a nullable JSON element from option().
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface RadialGradientOption : IColorOption
    {
        System.Collections.Generic.List<IGradientStop> colorStops { get; }
        GrapeCity.DataVisualization.Options.GradientExtentKeyword extentKeyword { get; }
        JsonElement? option();
        System.Collections.Generic.List<IGradientStopPosition> position { get; }
        GrapeCity.DataVisualization.Options.ColorOptionType type { get; }
    }
}
