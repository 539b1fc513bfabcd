/*
 * Group-level versus total-level detail; Group is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum DetailLevel
  {
    Group,
    Total
  }
}
