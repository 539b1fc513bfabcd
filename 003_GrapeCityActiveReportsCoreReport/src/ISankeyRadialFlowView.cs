/*
 * Radial Sankey flow with radial source and target node views, polar start and end, a width in
 * radians, and a rotated layout shape.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyRadialFlowView : ISankeyFlowView
  {
    ISankeyRadialNodeView _source { get; }

    ISankeyRadialNodeView _target { get; }

    IPolarCoordinate _start { get; }

    IPolarCoordinate End { get; }

    double _curveWidthInRadian { get; }

    ISankeyRadialPlotView _sankeyPlotView();

    RotatedShape _getLayoutShape();
  }
}
