/*
 * Callback handed to IAnimationScheduler.requestAnimationFrame; Loop is its only member.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IAnimationLoop
  {
    void Loop();
  }
}
