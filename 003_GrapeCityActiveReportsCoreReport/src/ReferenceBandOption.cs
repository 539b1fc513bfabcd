/*
 * Extends ConditionOption with a reference band: the axis it lies on, optional start and end
 * values, an optional display mode and a background style, all settable.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ReferenceBandOption : ConditionOption
    {
        OverlayDisplay? display { get; set; }
        double? start { get; set; }
        double? end { get; set; }
        AxisType axis { get; set; }
        BackgroundStyle style { get; set; }
    }
}
