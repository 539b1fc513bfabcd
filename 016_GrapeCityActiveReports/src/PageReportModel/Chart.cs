using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A chart of the classic (GDI-like) chart model: its type, palette, series, groupings, axes, title, legend and plot area.
    /// </summary>
    public class Chart : DataRegion
    {
        public ChartType Type { get; set; }

        public ChartSubtype Subtype { get; set; }

        public ChartPalette Palette { get; set; }

        /// <summary>The colors of the Custom palette.</summary>
        public List<ExpressionInfo> ChartCustomPaletteColors { get; } = new List<ExpressionInfo>();

        /// <summary>The series of the chart, in order.</summary>
        public List<ChartSeries> ChartData { get; } = new List<ChartSeries>();

        public List<CategoryGrouping> CategoryGroupings { get; } = new List<CategoryGrouping>();

        public List<SeriesGrouping> SeriesGroupings { get; } = new List<SeriesGrouping>();

        public ChartAxis CategoryAxis { get; set; } = new ChartAxis();

        public List<ChartAxis> ChartValueAxes { get; } = new List<ChartAxis>();

        public ChartTitle Title { get; set; } = new ChartTitle();

        public Legend Legend { get; set; } = new Legend();

        public ChartPlotArea PlotArea { get; set; } = new ChartPlotArea();

        /// <summary>The width of a bar or column as a percentage of its band; the default width when null.</summary>
        public int? PointWidth { get; set; }
    }
}
