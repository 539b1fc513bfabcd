/*
 * Four sides for placement in alphabetical order; Bottom is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum Position
  {
    Bottom,
    Left,
    Right,
    Top
  }
}
