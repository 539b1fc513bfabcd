/*
 * XY Sankey plot view holding flow and node view lists and its definition, plus separate lists of
 * source and target node views.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyXyPlotView : ISankeyPlotView
  {
    List<ISankeyXyFlowView> _flowViews { get; }

    List<ISankeyXyNodeView> _nodeViews { get; }

    ISankeyXyPlotDefinition _getSankeyXyPlotDefinition();

    List<ISankeyXyNodeView> _getSourceNodeViews();

    List<ISankeyXyNodeView> _getTargetNodeViews();
  }
}
