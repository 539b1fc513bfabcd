/*
 * XY Sankey node: a rectangle view with incoming and outgoing flow lists, laid out into a
 * rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyXyNodeView : ISankeyNodeView, IRectangleView
  {
    List<ISankeyXyFlowView> _incomes { get; }

    List<ISankeyXyFlowView> _outcomes { get; }

    ISankeyXyPlotView _sankeyPlotView();

    void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state);
  }
}
