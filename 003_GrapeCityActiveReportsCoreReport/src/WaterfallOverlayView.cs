/*
 * Builds a WaterfallItemView for a plot view that is a bar series view. Other plot views get no
 * overlay view (null).
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class WaterfallOverlayView : WaterfallConnectLineOverlayDefinition
  {
    public WaterfallOverlayView(IPlotDefinition2 plotDefinition, IConnectorOption connectorOption) : base(plotDefinition, connectorOption)
    {
    }

    public override IOverlayViewBase _buildOverlayView(IPlotViewBase plotView) => plotView is IBarSeriesView barSeriesView ? new WaterfallItemView(barSeriesView, this) : null;
  }
}
