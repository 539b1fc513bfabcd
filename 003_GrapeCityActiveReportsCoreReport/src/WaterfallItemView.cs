/*
 * Adds one WaterfallConnectorView per group to the overlay's item views, so each group's connector
 * lines are drawn by that view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class WaterfallItemView : WaterfallConnectLineOverlayView
  {
    public WaterfallItemView(IBarSeriesView seriesView, IWaterfallConnectLineOverlayOwner owner) : base(seriesView, owner)
    {
    }

    protected override void CreateItemView(GroupView groupView) => _itemViews().Push(new IChartElement[] { new WaterfallConnectorView(this, groupView) });
  }
}
