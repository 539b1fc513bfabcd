/*
 * Date tick granularities for an axis, from Default through milliseconds up to years.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum AxisDateMode
  {
    Default,
    Millisecond,
    Second,
    Minute,
    Hour,
    Day,
    Week,
    Month,
    Year
  }
}
