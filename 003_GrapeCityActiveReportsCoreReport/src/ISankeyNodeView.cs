/*
 * View of one Sankey node, hoverable and selectable, exposing its value, style builder, text and
 * tooltip options and palette color, plus its weight, index, plot view and conversion to a node
 * model.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyNodeView : IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IConditionalFormattingHost
  {
    AggregateValue _value { get; }

    INodeStyleBuilder _nodeStyleBuilder { get; }

    DataLabelOptions2 _textOption { get; }

    TooltipOption _tooltipOption { get; }

    IColor _paletteColor { get; }

    ISankeyPlotView _getSankeyPlotView();

    double _weight();

    ISankeyNodeModel _toSankeyNodeModel();

    IMarkerStyle _internalStyle();

    int _getIndex();
  }
}
