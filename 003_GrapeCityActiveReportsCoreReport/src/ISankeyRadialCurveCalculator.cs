/*
 * Computes a radial flow's polar start and end coordinates and its curve width in radians.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface ISankeyRadialCurveCalculator
  {
    IPolarCoordinate _getStartCoordinateValue(ISankeyRadialFlowView flowView);

    IPolarCoordinate _getEndCoordinateValue(ISankeyRadialFlowView flowView);

    double _getCurveWidthInRadian(ISankeyRadialFlowView flowView);
  }
}
