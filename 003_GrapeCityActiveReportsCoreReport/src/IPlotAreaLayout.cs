/*
 * A plot area layout given as two lists of Dimension values, one for column widths and one for row
 * heights.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPlotAreaLayout
    {
        System.Collections.Generic.List<Dimension> columnWidths { get; }
        System.Collections.Generic.List<Dimension> rowHeights { get; }
    }
}
