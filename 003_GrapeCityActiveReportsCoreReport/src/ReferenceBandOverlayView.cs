/*
 * View for a reference band overlay on a Cartesian plot. It holds the band's bounds, resolves its
 * fill colour and builds child item views. The constructor puts the option's start and end in
 * order, _initializeStyle sets the fill colour, and _buildOverlayItemViews adds one child view per
 * group view, choosing its kind from the plot's axis mode. overlayItems exposes those children as
 * overlay item models, and buildRangePolicy hands range work to ReferenceBandOverlayRange.
 */
using System.Collections.Generic;
using dr = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    ///<internalonly/>
    internal class ReferenceBandOverlayView : OverlayViewBase<ICartesianPlotView, IReferenceBandOverlayOwner>, IReferenceBandOverlay, IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayContainer, IOverlayOptionHolder, IRangePolicyProvider
    {
        readonly double start = 0;
        readonly double end = 0;
        /// <summary>
        /// Null until _initializeStyle runs; _fillColor returns whatever value is current.
        /// </summary>
        IColor fillColor;
        public ReferenceBandOverlayView(ICartesianPlotView model, IReferenceBandOverlayOwner definition) : base(model, definition)
        {
            // start and end are sorted so start never exceeds end, whatever order the option
            // gives. For start 80 and end 20 the view holds 20 and 80.
            var o = _referenceBandOverlayDefinition()._getReferenceBandOverlayOption();
            var min = MathHelper.min(new double?[] { o.start, o.end });
            var max = MathHelper.max(new double?[] { o.start, o.end });
            start = min;
            end = max;
        }
        public IReferenceBandOverlayOwner _referenceBandOverlayDefinition()
        {
            return definition;
        }
        public double _start()
        {
            return start;
        }

        public double End()
        {
            return end;
        }

        public IColor _fillColor()
        {
            return fillColor;
        }

        public override void _initializeStyle()
        {
            var o = _referenceBandOverlayDefinition()._getReferenceBandOverlayOption();
            // An explicit style fill is used first; with no style or no fill the overlay falls
            // back to _getColor.
            if (o.style != null && o.style.fill != null)
            {
                fillColor = ChartOptionConverter._colorFromOption(o.style.fill);
            }
            else
            {
                fillColor = _getColor();
            }
        }
        public override void _buildOverlayItemViews()
        {
            dr.AxisMode axisMode = default(dr.AxisMode);
            OverlayItemView itemView = default(OverlayItemView);
            // The base build runs before the owner check, so an owner that is an ITextGroupView
            // keeps what the base added but gets no band item views.
            base._buildOverlayItemViews();
            if (Owner is ITextGroupView)
            {
                return;
            }
            foreach (var groupView in this._getGroupViews())
            {
                // The axis mode is read again for each group and decides which child view type
                // CreateItemView returns.
                axisMode = _getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
                itemView = CreateItemView(axisMode, this, groupView);
                ArrayExtensions.Push(_itemViews(), new IChartElement[] { itemView });
            }
        }

        private OverlayItemView CreateItemView(dr.AxisMode axisMode, IReferenceBandOverlay overlay, GroupView groupView)
        {
            if (axisMode == dr.AxisMode.Radial)
            {
                return new PolarReferenceBandOverlayView(overlay, groupView);
            }
            if (axisMode == dr.AxisMode.Polygonal)
            {
                return new CartesianReferenceBandOverlayView(overlay, groupView);
            }
            return new ReferenceBandPolygonView(overlay, groupView);
        }

        public override void useData()
        {
        }

        /// <summary>
        /// Maps each item view, in order, to its overlay item model.
        /// </summary>
        public List<IOverlayItem> overlayItems => ArrayExtensions.Map<IOverlayItem, IChartElement>(ArrayExtensions.slice(_itemViews()), itemView => itemView._toOverlayItemModel());

        public IRangeCalculator buildRangePolicy()
        {
            return new ReferenceBandOverlayRange(this);
        }

        public override IInterfaceQuery queryInterface(string a)
        {
            if (a == "IReferenceBandOverlayView")
            {
                return this;
            }
            // Any other interface name is resolved by the base class.
            return base.queryInterface(a);
        }
    }
}
