/*
 * Horizontal or vertical orientation; Horizontal is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum Orientation
  {
    Horizontal,
    Vertical
  }
}
