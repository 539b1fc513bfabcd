/*
 * How null values are shown: connected across, as gaps, or as zeros.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum ShowNulls
  {
    Connected,
    Gaps,
    Zeros
  }
}
