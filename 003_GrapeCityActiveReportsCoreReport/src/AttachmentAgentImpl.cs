/*
 * A donut attachment agent tied to one bar point view: it describes that point's donut slice and
 * records the overlay item views attached to it. The geometry is recomputed on every call from the
 * point's center, radii and angles, and the axis orientation is read from the owning group and
 * plot views.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AttachmentAgentImpl : IDonutAttachment
    {
        private readonly IDonutBarPointView pointView;
        protected IDonutBarPointView GetPointView() => pointView;
        public override DonutAttachmentInfo donutAttachmentInfo(IInterfaceQuery proxy) => this.BuildDonutAttachmentInfo(GetPointView());
        public AttachmentAgentImpl(IDonutBarPointView pointView)
        {
            this.pointView = pointView;
        }
        /// <summary>
        /// Each attached overlay item view is pushed onto the point view's own _overlayItemViews
        /// list, so attachments pile up on the point rather than on this agent.
        /// </summary>
        public override void _onAttached(IOverlayView2 overlayItemView) => GetPointView()._overlayItemViews().Push(overlayItemView);
        private DonutAttachmentInfo BuildDonutAttachmentInfo(IDonutBarPointView dataPointView)
        {
            // A null point view yields null instead of an info object, so callers of
            // donutAttachmentInfo get null in that case.
            if (dataPointView != null)
            {
                var cartesianSeriesView = dataPointView._getCartesianSeriesView();
                var cartesianGroupView = cartesianSeriesView._getCartesianGroupView();

                var plotView = cartesianGroupView._getCartesianPlotView();

                var dataPointCenter = dataPointView._getCenter();
                // The shape is computed from the point's center x and y, outer and inner radius,
                // start angle and sweep; the info then takes its sweep from the shape's
                // sweepAngle.
                var donutShapeInfo = dataPointView._calculateDonutShapeInfo(
                    dataPointCenter.x,
                    dataPointCenter.y,
                    dataPointView._getRadius(),
                    dataPointView._getInnerRadius(),
                    dataPointView._getStartAngle(),
                    dataPointView._getSweep()
                );
                var donutAttachmentInfo = new DonutAttachmentInfo();
                donutAttachmentInfo.startAngle = donutShapeInfo.startAngle;
                donutAttachmentInfo.radius = donutShapeInfo.radius;
                donutAttachmentInfo.sweep = donutShapeInfo.sweepAngle;
                donutAttachmentInfo.center = donutShapeInfo.center.clone();
                donutAttachmentInfo.innerRadius = donutShapeInfo.innerRadius;
                // Orientation flags come from the plot view (swapped axes) and the group view
                // (reversed x and y), not from the point itself.
                donutAttachmentInfo.swapAxes = plotView._isSwapedAxes();
                donutAttachmentInfo.xReversed = ChartGeometryHelpers._xReversed(cartesianGroupView);
                donutAttachmentInfo.yReversed = ChartGeometryHelpers._yReversed(cartesianGroupView);
                return donutAttachmentInfo;
            }

            return null;
        }
    }
}
