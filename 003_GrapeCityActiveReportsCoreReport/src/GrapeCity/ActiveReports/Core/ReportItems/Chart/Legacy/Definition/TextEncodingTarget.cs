/*
 * Selects whether text encoding applies to labels or to tooltips.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum TextEncodingTarget
  {
    Label,
    ToolTip
  }
}
