/*
 * Axis coordinate modes: radial, cartesian or polygonal; Radial is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum AxisMode
  {
    Radial,
    Cartesian,
    Polygonal
  }
}
