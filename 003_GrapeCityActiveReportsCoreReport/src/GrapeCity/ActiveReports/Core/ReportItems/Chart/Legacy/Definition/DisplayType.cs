/*
 * Front or back display choice; Front is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum DisplayType
  {
    Front,
    Back
  }
}
