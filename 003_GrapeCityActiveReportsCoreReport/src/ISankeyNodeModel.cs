/*
 * Node model for a Sankey chart: value, text and tooltip options, marker style, and settable hover
 * and selected flags.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyNodeModel : IElementView, IChartBinding, IInterfaceQuery
  {
    AggregateValue value { get; }

    DataLabelOptions2 text { get; }

    TooltipOption tooltip { get; }

    IMarkerStyle style { get; }

    bool hover { get; set; }

    bool selected { get; set; }
  }
}
