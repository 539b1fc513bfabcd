/*
 * Series model that adds a detail aggregate value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISeriesPointModel : ISeriesModel, IElementView, IChartBinding, IInterfaceQuery
  {
    AggregateValue detail { get; }
  }
}
