/*
 * Series arrangement: plain, clustered or stacked; Plain is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum PlotChartSubtype
  {
    Plain,
    Clustered,
    Stacked
  }
}
