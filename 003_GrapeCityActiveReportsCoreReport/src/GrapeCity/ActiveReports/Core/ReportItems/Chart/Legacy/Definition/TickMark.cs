/*
 * Tick placement relative to the axis; Cross, not None, is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum TickMark
  {
    Cross,
    Inside,
    Outside,
    None
  }
}
