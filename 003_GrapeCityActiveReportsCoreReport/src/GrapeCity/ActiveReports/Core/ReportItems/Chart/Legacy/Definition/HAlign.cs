/*
 * Horizontal alignment; Center, not Left, is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum HAlign
  {
    Center,
    Left,
    Right
  }
}
