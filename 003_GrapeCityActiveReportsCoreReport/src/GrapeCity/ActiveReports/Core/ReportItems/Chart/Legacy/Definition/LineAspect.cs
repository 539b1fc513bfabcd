/*
 * Line shapes: Default, spline, or three step alignments.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum LineAspect
  {
    Default,
    Spline,
    StepCenter,
    StepLeft,
    StepRight
  }
}
