/*
 * Legend kinds with bit values 1, 2 and 4; no member equals 0.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum LegendType
  {
    Color = 1,
    Shape = 2,
    Size = 4
  }
}
