/*
 * The shape of an overlay label option: whether it shows, its text, its position, and its
 * background and text styles.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface OverlayLabelOption
    {
        bool display { get; set; }
        string text { get; set; }
        /// <summary>
        /// The option in JSON form, which may be null.
        /// </summary>
        JsonElement? option();
        OverlayLabelPosition position { get; set; }
        BackgroundStyle style { get; set; }
        TextStyle textStyle { get; set; }
    }
}
