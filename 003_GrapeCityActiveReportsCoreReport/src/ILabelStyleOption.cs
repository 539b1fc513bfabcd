/*
 * Extends TextStyle with settable nullable alignment and overflow and a read-only PaddingOption3
 * padding.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILabelStyleOption : TextStyle
    {
        HAlign? alignment { get; set; }
        TextOverflow? overflow { get; set; }
        PaddingOption3 padding { get; }
    }
}
