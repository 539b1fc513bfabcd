/*
 * View that exposes a tick's title text and its numeric tick value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IAxisTickInfo : IView, IInterfaceQuery
  {
    string _title();

    double TickValue();
  }
}
