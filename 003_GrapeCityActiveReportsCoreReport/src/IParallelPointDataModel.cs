/*
 * One parallel point's data: its category value, dimension value and the series data model it
 * belongs to.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelPointDataModel : IDataPoint, IDataItemsHost, IInterfaceQuery
  {
    ICategoryValue _getCategoryValue();

    IDimensionValue _getValue();

    IParallelSeriesDataModel _getSeries();
  }
}
