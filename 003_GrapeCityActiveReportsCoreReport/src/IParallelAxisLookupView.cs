/*
 * Parallel plot view that finds the axis line view for a given category value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelAxisLookupView : IParallelPlotView
  {
    ICategoryAxisLineView _getAxisView(ICategoryValue categoryValue);
  }
}
