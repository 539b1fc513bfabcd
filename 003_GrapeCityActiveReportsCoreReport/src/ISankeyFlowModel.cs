/*
 * Chart item for a Sankey flow carrying a nullable numeric value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyFlowModel : IChartItem, IElementView, IChartBinding, IInterfaceQuery
  {
    double? value { get; }
  }
}
