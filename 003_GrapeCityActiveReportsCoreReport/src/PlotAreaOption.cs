/*
 * Declares a plot area's settings as read-only members: axes, legend and legends, plugins,
 * padding, margins, styles, text style and minimum inner size, plus a nullable JSON element from
 * option().
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface PlotAreaOption
    {
        List<IAxis2> Axes { get; }
        BackgroundStyle innerPlotAreaStyle { get; }
        ILegend2 legend { get; }
        List<LegendOption3> legends { get; }
        JsonElement? option();
        List<IPluginConfig> plugins { get; }
        BackgroundStyle style { get; }
        TextStyle textStyle { get; }
        /// <summary>
        /// Column and row are the only settable members here, and either may be null.
        /// </summary>
        int? column { get; set; }
        int? row { get; set; }
        SizeOption innerMinSize { get; }
        PaddingOption3 padding { get; }
        Margin plotsMargin { get; }
        BackgroundStyle plotAreaStyle { get; }
    }
}
