/*
 * Overlay view that owns one connect line item view per group view of a bar series.
 * _buildOverlayItemViews runs the base build, then creates an item view for each group view and
 * pushes it into the item view list. Each item view reaches back through this overlay for the
 * definition and the default style. useData does nothing.
 */
using System.Numerics;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.Common;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Interop.JScript;
using GrapeCity.DataVisualization.Mvc;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Text.Json;
    internal class WaterfallConnectLineOverlayView : OverlayViewBase<IBarSeriesView, IWaterfallConnectLineOverlayOwner>, IWaterfallOverlay
    {
        public WaterfallConnectLineOverlayView( IBarSeriesView _pPlotView_, IWaterfallConnectLineOverlayOwner _zDefinition_ )
            : base( _pPlotView_, _zDefinition_ )
        {
        }
        public IWaterfallConnectLineOverlayOwner _waterfallConnectLineOverlayDefinition() { return definition; }
        protected virtual void CreateItemView( GroupView _pGroupView_ )
        {
            var groupView = new WaterfallConnectLineItemView( this, _pGroupView_ );
            // Item views are appended in the order the group views are enumerated.
            ArrayExtensions.Push( _itemViews(), new IChartElement[] { groupView } );
        }
        protected override IStyle2 CreateDefaultStyle()
        {
            // The default stroke style is built from a decoded resource string and the value 1,
            // with the other arguments left null or unset.
            return StyleBuilder._buildStrokeStyle( default( double? ), TextResources.DecodeText( "솨", 57968 ), 1, null, default( bool? ) );
        }
        public override void _buildOverlayItemViews()
        {
            // The base build runs before any connect line item views are appended.
            base._buildOverlayItemViews();
            foreach( var _local143_ in _getGroupViews() )
            {
                CreateItemView( _local143_ );
            }
        }
        public override void useData()
        {
        }
    }
}
