/*
 * Data label placement; Auto is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum TextPosition
  {
    Auto,
    Center,
    Inside,
    Outside
  }
}
