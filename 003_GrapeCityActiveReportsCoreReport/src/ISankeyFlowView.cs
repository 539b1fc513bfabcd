/*
 * View of one Sankey flow that links a source and a target node view within a plot view; it
 * carries a nullable weight, a settable color, an index and a shown weight, and converts to a flow
 * model.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyFlowView : IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding
  {
    double? _weight { get; }

    ISankeyPlotView _getSankeyPlotView();

    ISankeyNodeView _getSourceNodeView();

    ISankeyNodeView _getTargetNodeView();

    ISankeyFlowModel _toSankeyFlowModel();

    IColor _color { get; set; }

    int _getIndex();

    double _getShowWeight();
  }
}
