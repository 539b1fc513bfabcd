/*
 * Axis view with a settable polar center, radius and degree.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IPolarPosition : IAxisView2
  {
    IPoint _center { get; set; }

    double _radius { get; set; }

    double _degree { get; set; }
  }
}
