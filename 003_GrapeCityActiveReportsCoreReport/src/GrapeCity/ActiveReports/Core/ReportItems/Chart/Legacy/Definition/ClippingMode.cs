/*
 * Clip, fit or no clipping; Clip is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum ClippingMode
  {
    Clip,
    Fit,
    None
  }
}
