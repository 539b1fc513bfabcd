/*
 * Declares settable sankey node settings: gap, pad angle, width, palette, and the normal, hover,
 * selected and unselected styles. The corner radius is the one member with only a getter.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface SankeyNodeConfig
    {
        double nodeGap { get; set; }
        double padAngle { get; set; }
        List<PaletteColor> palette { get; set; }
        IMarkerStyle style { get; set; }
        double width { get; set; }
        IMarkerStyle hoverStyle { get; set; }
        ISelectionStyleOption selectedStyle { get; set; }
        ISelectionStyleOption unselectedStyle { get; set; }
        ICornerRadius borderRadius { get; }
    }
}
