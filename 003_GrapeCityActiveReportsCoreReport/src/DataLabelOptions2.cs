/*
 * Declares data label options beyond the label base: angle, connecting line style and position,
 * maximum width, offset, placement and text position, all settable.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface DataLabelOptions2 : ILabelBase
    {
        double? angle { get; set; }
        BackgroundStyle? connectingLineStyle { get; set; }
        LinePosition linePosition { get; set; }
        double? maxWidth { get; set; }
        double offset { get; set; }
        Placement placement { get; set; }
        TextPosition? position { get; set; }
    }
}
