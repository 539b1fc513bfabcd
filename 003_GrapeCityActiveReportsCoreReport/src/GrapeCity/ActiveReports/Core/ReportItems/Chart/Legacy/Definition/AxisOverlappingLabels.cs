/*
 * Two label-overlap choices for axes; Auto is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum AxisOverlappingLabels
  {
    Auto,
    Show
  }
}
