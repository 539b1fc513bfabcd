/*
 * Holds the connector option for a waterfall overlay and builds the overlay's view. It passes the
 * plot definition and option to the base with a default overlay display and returns that option to
 * item views that ask for it. A connect line overlay view is created only for bar series plot
 * views.
 */
using System.Numerics;
using GrapeCity.Common;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Text.Json;
    internal class WaterfallConnectLineOverlayDefinition : OverlayDefinitionBase<IConnectorOption>, IWaterfallConnectLineOverlayOwner
    {
        public WaterfallConnectLineOverlayDefinition( IPlotDefinition2 _plotDefinition_, IConnectorOption _option_ )
            : base( _plotDefinition_, _option_, default( GrapeCity.DataVisualization.Options.OverlayDisplay ) )
        {
        }
        public IConnectorOption _getWaterfallConnectLineOverlayOption() { return overlayOption; }
        public override IOverlayViewBase _buildOverlayView( IPlotViewBase _plotView_ )
        {
            if( _plotView_ is IBarSeriesView _local147_ )
            {
                return new WaterfallConnectLineOverlayView( _local147_, this );
            }
            // Any other kind of plot view gets no overlay view.
            return null;
        }
    }
}
