/*
 * View carrying a settable flag named for hiding by interval.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IIntervalHiddenOption : IView, IInterfaceQuery
  {
    bool _intervalHidden { get; set; }
  }
}
