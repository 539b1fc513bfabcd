/*
 * Radial Sankey node with incoming and outgoing flow lists, a settable polar location, a width
 * measured in radians and a height measured along the radius, and a rotated layout shape.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  internal interface ISankeyRadialNodeView : ISankeyNodeView
  {
    List<ISankeyRadialFlowView> _incomes { get; }

    List<ISankeyRadialFlowView> _outcomes { get; }

    IPolarCoordinate _getLocation();

    void _setLocation(IPolarCoordinate location);

    double _getWidthInRadian();

    void _setWidthInRadian(double width);

    double _getHeightInRadius();

    void _setHeightInRadius(double height);

    ISankeyRadialPlotView _sankeyPlotView();

    RotatedShape _getLayoutShape();
  }
}
