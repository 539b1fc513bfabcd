/*
 * Stacked series in radial form, giving start angle, sweep, outer and inner radius and center, and
 * mapping a radius and angle to a point.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRadialStackedSeries : IStackedSeries
  {
    double _startAngle();

    double _sweep();

    double _radius();

    double _innerRadius();

    IPoint _center();

    IPoint _getPointCoordOnStackRadialBarCluster(double radius, double angle);
  }
}
