/*
 * String-formattable link with source and target aggregates; its value member is itself an
 * ISankeyLinkModel.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyLinkModel : IStringFormatter, IInterfaceQuery
  {
    ISankeyLinkModel value { get; }

    AggregateValue source { get; }

    AggregateValue target { get; }
  }
}
