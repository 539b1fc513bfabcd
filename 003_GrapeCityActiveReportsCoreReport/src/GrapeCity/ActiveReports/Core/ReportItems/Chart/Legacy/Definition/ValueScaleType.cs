/*
 * Value axis scale kinds; Linear is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum ValueScaleType
  {
    Linear,
    Logarithmic,
    Ordinal,
    Percentage
  }
}
