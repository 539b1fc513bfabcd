using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILayoutOptions
    {
        HAlign? groupHAlign { get; }
        Orientation? groupOrientation { get; }
        PaddingOption3 groupPadding { get; }
        VAlign? groupVAlign { get; }
        double? left { get; }
        double? top { get; }
    }
}
