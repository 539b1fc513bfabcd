/*
 * Declares the settable properties of a text style (alignment, color, font family, size, style and
 * weight, opacity, overflow, writing mode and decoration) and an option method that returns an
 * optional JSON element.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface TextStyle
    {
        HAlign? alignment { get; set; }
        string color { get; set; }
        string fontFamily { get; set; }
        string fontSize { get; set; }
        FontStyle? fontStyle { get; set; }
        string fontWeight { get; set; }
        double? opacity { get; set; }
        JsonElement? option();
        TextOverflow? overflow { get; set; }
        TextWritingMode? writingMode { get; set; }
        global::TextDecorationOptions textDecoration { get; set; }
    }
}
