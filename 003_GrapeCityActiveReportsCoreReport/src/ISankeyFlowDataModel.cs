/*
 * One Sankey flow's data: source, target and value aggregates plus a nullable weight.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyFlowDataModel : IDataPoint, IDataItemsHost, IInterfaceQuery
  {
    AggregateValue _source { get; }

    AggregateValue _target { get; }

    AggregateValue _value { get; }

    double? _weight { get; }
  }
}
