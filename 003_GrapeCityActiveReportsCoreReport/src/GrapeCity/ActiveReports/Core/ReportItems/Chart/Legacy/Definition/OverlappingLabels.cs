/*
 * Label-overlap choices, adding Hide to the Auto and Show of AxisOverlappingLabels.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum OverlappingLabels
  {
    Auto,
    Show,
    Hide
  }
}
