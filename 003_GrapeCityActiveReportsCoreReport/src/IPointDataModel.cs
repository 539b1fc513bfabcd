/*
 * Chart item data for one point: dimension and detail aggregate values and a nullable numeric
 * value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IPointDataModel : IChartItem, IElementView, IChartBinding, IInterfaceQuery
  {
    AggregateValue dimension { get; }

    double? value { get; }

    AggregateValue detail { get; }
  }
}
