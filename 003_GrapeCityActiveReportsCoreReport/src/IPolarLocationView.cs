/*
 * Axis tick info with settable polar placement: a location point, a center point and a degree
 * value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IPolarLocationView : IAxisTickInfo
  {
    IPoint _getLocation();

    void _setLocation(IPoint location);

    IPoint _getCenter();

    void _setCenter(IPoint center);

    double _getDegree();

    void _setDegree(double degree);
  }
}
