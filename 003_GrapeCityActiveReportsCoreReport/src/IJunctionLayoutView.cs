/*
 * Chart item geometry that takes an angle and a junction layouter; _position takes an optional
 * BELROVANPosition, null when omitted, and returns one.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IJunctionLayoutView : ChartItemBase, IShapeGeometry
  {
    void _setAngle(double angle);

    void _setJunctionLayouter(JunctionLayouter layouter);

    GrapeCity.DataVisualization.Options.BELROVANPosition _position(GrapeCity.DataVisualization.Options.BELROVANPosition? position = null);
  }
}
