/*
 * Symbol settings: a margin and a rotation that are both nullable, a repeat flag, a shape name,
 * and the size as a list of Dimension values.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ISymbolOptions
    {
        System.Nullable<double> symbolMargin { get; }
        bool symbolRepeat { get; }
        System.Nullable<double> symbolRotate { get; }
        string symbolShape { get; }
        System.Collections.Generic.List<Dimension> symbolSize { get; }
    }
}
