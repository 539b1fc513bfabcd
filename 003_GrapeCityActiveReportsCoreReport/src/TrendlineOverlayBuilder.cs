/*
 * Turns a trendline overlay definition into a view: only bar point plot views get a
 * TrendlineOverlayView2, built with this builder as its owner, and any other plot view gets null
 * instead of an overlay view.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineOverlayBuilder : TrendlineOverlay
    {
        public TrendlineOverlayBuilder(IPlotDefinition2 plotDefinition, TrendlineOption option) : base(plotDefinition, option)
        {
        }

        public override IOverlayViewBase _buildOverlayView(IPlotViewBase plotView)
        {
            if (plotView is IBarPointView)
            {
                return new TrendlineOverlayView2(plotView as IBarPointView, this);
            }

            return null;
        }
    }
}
