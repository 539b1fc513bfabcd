/*
 * Draws connector lines between consecutive visible bars of a waterfall plot. RenderContent walks
 * every cartesian group and series of the owning bar series view inside a group clipped to the
 * plot region. It pairs each viewport point with the next one and passes each pair to
 * DrawConnectLine. DrawConnectLine picks an edge of each bar's rectangle from axis reversal, axis
 * swapping and whether each step rises or falls. LayoutContent does nothing, so all work happens
 * at render time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    internal class WaterfallConnectLineItemView : OverlayElementBase<IWaterfallOverlay>, IConnectLineItemView
    {
        public WaterfallConnectLineItemView( IWaterfallOverlay _pGrapeCityPlotView_, GroupView _pGrapeCityGroupView_ )
            : base( _pGrapeCityPlotView_, _pGrapeCityGroupView_ )
        {
        }
        public IWaterfallOverlay _WaterfallConnectLineOverlayView() { return Owner; }
        protected override void LayoutContent( IRenderSurface _context_, IRenderState _deviceAdapter_ )
        {
        }
        /// <summary>
        /// A missing value or previous value counts as 0, and a step counts as increasing when the
        /// value is not below the previous one, so equal values are increasing. A point with no
        /// display value also counts as increasing. Example: value 5 and previous 8 gives false,
        /// while a null value and previous -2 compares 0 with -2 and gives true.
        /// </summary>
        protected bool IsIncreasingStep( ICartesianPointView point )
        {
            var _local137_ = point._getDisplayValue();
            if( _local137_ != null )
            {
                var v = _local137_.value;
                var previous = _local137_.previous;
                if( !v.HasValue ) v = 0d;
                if( !previous.HasValue ) previous = 0d;
                return !( v.Value < previous.Value );
            }
            return true;
        }
        /// <summary>
        /// Acts as an exclusive or: (true,false) and (false,true) give true, while (true,true) and
        /// (false,false) give false.
        /// </summary>
        protected bool HasMixedDirection( bool invert1, bool invert2 ) { if( invert1 == invert2 ) return false; return invert1 || invert2; }
        /// <summary>
        /// Both points must be RotatedLayoutContext instances. Otherwise neither connect point is
        /// set and nothing is drawn.
        /// </summary>
        protected virtual void DrawConnectLine( IRenderSurface _context_, IChartPointView point1_, IChartPointView point2_ )
        {
            IPoint connectPoint1 = null;
            IPoint connectPoint2 = null;
            if( ( point1_ as RotatedLayoutContext ) != null && ( point2_ as RotatedLayoutContext ) != null )
            {
                ICartesianGroupView _local139_ = ChartHost._getCartesianGroupView();
                var invertX = _local139_._horizontalAxisView()._scaleModel._getReversed();
                var invertY = _local139_._verticalAxisView()._scaleModel._getReversed();
                // With swapped axes, horizontal reversal combined with each point's step direction
                // picks its left or right edge, and vertical reversal alone picks top or bottom.
                // The two points always take opposite edges.
                if( _isSwapedAxes() )
                {
                    connectPoint1 = new Point2D( HasMixedDirection( invertX, IsIncreasingStep( point1_ as RotatedLayoutContext ) ) ? ( point1_ as RotatedLayoutContext )._getRectangle().right : ( point1_ as RotatedLayoutContext )._getRectangle().left,
                        invertY ? ( point1_ as RotatedLayoutContext )._getRectangle().top : ( point1_ as RotatedLayoutContext )._getRectangle().bottom );
                    connectPoint2 = new Point2D( HasMixedDirection( invertX, IsIncreasingStep( point2_ as RotatedLayoutContext ) ) ? ( point2_ as RotatedLayoutContext )._getRectangle().left : ( point2_ as RotatedLayoutContext )._getRectangle().right,
                        invertY ? ( point2_ as RotatedLayoutContext )._getRectangle().bottom : ( point2_ as RotatedLayoutContext )._getRectangle().top );
                }
                else
                {
                    // The roles flip here: vertical reversal combined with step direction picks
                    // top or bottom, and horizontal reversal alone picks left or right. Example on
                    // unreversed axes with two increasing steps: HasMixedDirection(false,true) is
                    // true, so the first point uses its top, the second uses its bottom, the first
                    // takes its left edge and the second its right.
                    double num;
                    num = HasMixedDirection( invert1 : invertY, invert2 : IsIncreasingStep( point1_ as RotatedLayoutContext ) ) ? ((RotatedLayoutContext)point1_)._getRectangle().top : ((RotatedLayoutContext)point1_)._getRectangle().bottom;
                    connectPoint1 = new Point2D( x: invertX ? ((RotatedLayoutContext)point1_)._getRectangle().right : ((RotatedLayoutContext)point1_)._getRectangle().left, y: num );
                    num = HasMixedDirection( invert1 : invertY, invert2 : IsIncreasingStep( point2_ as RotatedLayoutContext ) ) ? ((RotatedLayoutContext)point2_)._getRectangle().bottom : ((RotatedLayoutContext)point2_)._getRectangle().top;
                    connectPoint2 = new Point2D( x: invertX ? ((RotatedLayoutContext)point2_)._getRectangle().left : ((RotatedLayoutContext)point2_)._getRectangle().right, y: num );
                }
            }
            // A line is drawn only when both connect points were set.
            if( !( ( connectPoint1 == null ) || ( connectPoint2 == null ) ) ) _context_.drawLine( connectPoint1.X, connectPoint1.Y, connectPoint2.X, connectPoint2.Y, null, null );
        }
        protected override void RenderContent( IRenderSurface _context_, IRenderState _deviceAdapter_ )
        {
        // Returns without drawing anything when the render state's _renderLabel flag is set.
        if( _deviceAdapter_._renderLabel ) return;
        ICartesianGroupView _local141_ = ChartHost._getCartesianGroupView();
        // The plot view is cast to IBarSeriesView here and cast back to ICartesianPlotView for
        // traversal inside the group.
        IBarSeriesView plotView = _local141_._getCartesianPlotView() as IBarSeriesView;
        // The transform begun here is restored only after the clipped group is drawn, so the two
        // calls must stay paired around it.
        _context_.beginTransform();
        IRegion clippingRegion = _local141_._getCartesianPlotView()._getClippingRegion();
        // Inside the clipped group, the overlay's default style is applied first and then the
        // connector line style from the option, so every line uses the resulting stroke.
        _context_.drawGroup( null, clippingRegion, null, delegate(IRenderSurface gctx)
        {
            IWaterfallConnectLineOverlayOwner _local140_ = Owner._waterfallConnectLineOverlayDefinition();
            StyleBuilder._applyStyle( gctx, Owner._getDefaultStyle() );
            ChartOptionConverter._applyLineStyleFromStyleOption( gctx, _local140_._getWaterfallConnectLineOverlayOption().connectorLineStyle );
            ( (ICartesianPlotView)plotView )._traverseCartesianGroupView<IEventState>( delegate(ICartesianGroupView _pCartesianGroupView_139_, IEventState _context_142_)
            {
                _pCartesianGroupView_139_._traverseCartesianSeriesView<IEventState>( delegate(ICartesianSeriesView _series_, IEventState _context_141_)
                {
                    List<ICartesianPointView> viewportPointViews = _series_._viewportPointViews();
                    // The last point has no successor and is skipped, so n points yield at most
                    // n-1 lines. For example, 4 points give the pairs 0-1, 1-2 and 2-3.
                    for( int rc = viewportPointViews.Count, e = 0; e < rc; ++e )
                    {
                        ICartesianPointView pointView = viewportPointViews[e];
                        ICartesianPointView nextPointView = ( e + 1 == viewportPointViews.Count ) ? null : viewportPointViews[e + 1];
                        if( pointView != null && nextPointView != null )
                        {
                            // A hidden point breaks the chain: no line is drawn to or from it, and
                            // none bridges across it to the next visible point.
                            if( pointView._isVisible() && nextPointView._isVisible() )
                            {
                                DrawConnectLine( gctx, pointView, nextPointView );
                            }
                        }
                    }
                }, null );
            }, null );
        } );
        _context_.restoreTransform();
        }
    }
}
