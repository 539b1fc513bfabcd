/*
 * Polar coordinate system view that returns its radial Sankey plot view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyRadialCoordinateView : IPolarCoordinateSystemView
  {
    ISankeyRadialPlotView _getSankeyPlotView();
  }
}
