/*
 * Parallel plot data: its series data models and its category values, each returned as an array.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IParallelPlotDataModel : IPlotData, IDataItemsHost, IInterfaceQuery
  {
    IParallelSeriesDataModel[] _getSeriesList();

    ICategoryValue[] _getCategoryValues();
  }
}
