/*
 * Plot model that holds a list of series point models.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISeriesCollectionModel : IPlotModel, IElementView, IChartBinding, IInterfaceQuery
  {
    List<ISeriesPointModel> seriesList { get; }
  }
}
