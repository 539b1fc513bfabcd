/*
 * Stacked series that also reports its bounding rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IStackedSeriesBounds : IStackedSeries
  {
    IRectangle _rectangle();
  }
}
