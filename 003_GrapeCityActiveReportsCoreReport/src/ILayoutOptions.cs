/*
 * Group layout values that are all settable: nullable HAlign, Orientation and VAlign, a
 * PaddingOption3, and nullable left and top; every member except groupPadding is a nullable value.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILayoutOptions
    {
        HAlign? groupHAlign { get; set; }
        Orientation? groupOrientation { get; set; }
        PaddingOption3 groupPadding { get; set; }
        VAlign? groupVAlign { get; set; }
        double? left { get; set; }
        double? top { get; set; }
    }
}
