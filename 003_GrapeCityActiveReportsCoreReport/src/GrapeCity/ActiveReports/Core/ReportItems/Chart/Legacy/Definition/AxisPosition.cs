/*
 * Where an axis is placed; Far, not None, is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum AxisPosition
  {
    Far,
    Near,
    None
  }
}
