/*
 * Plot type names for the legacy chart, 24 in all; Custom comes first and so is the zero default,
 * with polar, radar and range variants grouped together.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum PlotChartType
  {
    Custom,
    Column,
    Bar,
    Line,
    Pie,
    Area,
    Pyramid,
    Funnel,
    Scatter,
    Bubble,
    Gantt,
    Candlestick,
    HighLowClose,
    HighLowOpenClose,
    PolarColumn,
    PolarBar,
    RadarArea,
    RadarBubble,
    RadarScatter,
    RadarLine,
    RangeArea,
    RangeBar,
    RangeColumn,
    Gauge
  }
}
