/*
 * The six series drawing types of the legacy chart; Bar is the default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum ChartType
  {
    Bar,
    Line,
    Area,
    Scatter,
    HighLowOpenClose,
    Candlestick
  }
}
