/*
 * Label line position: Auto by default, or Center.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum LinePosition
  {
    Auto,
    Center
  }
}
