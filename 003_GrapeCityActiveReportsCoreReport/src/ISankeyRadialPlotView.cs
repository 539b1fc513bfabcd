/*
 * Radial Sankey plot view holding flow and node view lists, giving its definition, its coordinate
 * view and the rotated layout shapes.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyRadialPlotView : ISankeyPlotView
  {
    List<ISankeyRadialFlowView> _flowViews { get; }

    List<ISankeyRadialNodeView> _nodeViews { get; }

    ISankeyRadialPlotDefinition _getSankeyRadialPlotDefinition();

    ISankeyRadialCoordinateView _getSankeyRadialCoordinateSystemView();

    List<RotatedShape> _getLayoutShapes();
  }
}
