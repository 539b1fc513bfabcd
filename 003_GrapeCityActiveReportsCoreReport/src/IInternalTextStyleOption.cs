/*
 * A setter-only contract with one _set method per text attribute: alignment, color, font family,
 * size, style and weight, opacity, overflow, decoration and writing mode. Each parameter is a
 * string or a nullable value except the TextDecorationOptions one, and font size and weight are
 * passed as strings.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IInternalTextStyleOption
    {
        void _setAlignment(HAlign? value);
        void _setColor(string value);
        void _setFontFamily(string value);
        void _setFontSize(string value);
        void _setFontStyle(FontStyle? value);
        void _setFontWeight(string value);
        void _setOpacity(double? value);
        void _setOverflow(TextOverflow? value);
        void _setTextDecoration(global::TextDecorationOptions value);
        void _setWritingMode(TextWritingMode? value);
    }
}
