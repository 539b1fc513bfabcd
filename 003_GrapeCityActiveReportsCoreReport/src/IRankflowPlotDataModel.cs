/*
 * Plot data model that also supplies rankflow options.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowPlotDataModel : IPlotDataModel
  {
    RankflowOption _getRankflowOption();
  }
}
