/*
 * Coordinate system definition that also supplies parallel axis options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelAxisOptionSource : ICoordinateSystemDefinition, IAxisProvider, IPlotProvider
  {
    ParallelAxisOption _getParallelAxisOption();
  }
}
