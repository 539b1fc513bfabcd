/*
 * Sort direction, with None as the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum SortType
  {
    None,
    Ascending,
    Descending
  }
}
