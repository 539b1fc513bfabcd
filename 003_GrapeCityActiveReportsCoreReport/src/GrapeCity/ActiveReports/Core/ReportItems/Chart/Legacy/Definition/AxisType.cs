/*
 * Distinguishes the X axis from the Y axis; X is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum AxisType
  {
    X,
    Y
  }
}
