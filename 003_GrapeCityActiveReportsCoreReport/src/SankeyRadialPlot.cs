/*
 * Radial Sankey plot definition built on a polar coordinate system definition and named by the
 * ChartType constant SankeyRadial.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal partial class SankeyRadialPlot : PolarCoordinateSystemDefinition, SankeyDefinition
  {
    public const string ChartType = "SankeyRadial";
  }
}
