/*
 * Schedules frame callbacks, optionally for a given chart control (null when omitted), and runs
 * click handlers after a delay.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IAnimationScheduler
  {
    void requestAnimationFrame(IAnimationLoop loop, IChartControl control = null);

    void setTimeOut(double delay, ClickHandler handler);
  }
}
