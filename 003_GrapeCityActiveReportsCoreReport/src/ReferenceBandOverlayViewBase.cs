/*
 * Base for reference-band views, resolving their drawing style from the band's option with a
 * default fallback. Each stroke and opacity getter reads the BackgroundStyle from the owning
 * overlay's definition. When the style or the specific field is unset, the getter takes the value
 * from GetDefaultStroke. The fill colour comes from the overlay itself, and rendering is skipped
 * during a label pass.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ReferenceBandOverlayViewBase : OverlayElementBase<IReferenceBandOverlay>, OverlayItemView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
        /// <summary>
        /// Default stroke style, built on first use and then reused by this view.
        /// </summary>
        private IStyle2 _style;

        public ReferenceBandOverlayViewBase(IReferenceBandOverlay view, GroupView groupView) : base(view, groupView)
        {
        }

        public override void _render(IRenderSurface a, IRenderState b)
        {
            // The band is drawn only when the render state's _renderLabel flag is false.
            if (!b._renderLabel)
            {
                base._render(a, b);
            }
        }

        public IReferenceBandOverlay _cartesianReferenceBandOverlayView()
        {
            return Owner;
        }

        protected IColor GetStrokeColor()
        {
            BackgroundStyle style = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption().style;
            if (style != null && style.stroke != null)
            {
                return ChartOptionConverter._colorFromOption(style.stroke);
            }
            // Without a configured stroke, the colour falls back to the black of the default
            // style.
            return this.GetDefaultStroke().stroke;
        }

        /// <summary>
        /// No value from GetDefaultStroke is applied here; the overlay's fill colour is used as
        /// returned.
        /// </summary>
        protected IColor GetFillColor()
        {
            return _cartesianReferenceBandOverlayView()._fillColor();
        }

        protected double? GetStrokeWidth()
        {
            BackgroundStyle style = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption().style;
            if (style != null && style.strokeWidth.HasValue)
            {
                return style.strokeWidth;
            }
            return this.GetDefaultStroke().strokeWidth;
        }

        protected string GetStrokeDasharray()
        {
            BackgroundStyle style = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption().style;
            // An empty dash string counts as unset, so the default style's dash pattern is used
            // instead.
            if (style != null && style.strokeDasharray != null && style.strokeDasharray != "")
            {
                return style.strokeDasharray;
            }
            return this.GetDefaultStroke().strokeDasharray;
        }

        protected double? GetFillOpacity()
        {
            BackgroundStyle style = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption().style;
            if (style != null && style.fillOpacity.HasValue)
            {
                return style.fillOpacity;
            }
            return this.GetDefaultStroke().fillOpacity;
        }

        protected double? GetStrokeOpacity()
        {
            BackgroundStyle style = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption().style;
            if (style != null && style.strokeOpacity.HasValue)
            {
                return style.strokeOpacity;
            }
            return this.GetDefaultStroke().strokeOpacity;
        }

        /// <summary>
        /// The default is a black stroke of width 1 with the remaining arguments passed as null,
        /// and the opacity getters read their fallbacks from this same style.
        /// </summary>
        protected IStyle2 GetDefaultStroke()
        {
            if (this._style == null)
            {
                this._style = StyleBuilder._buildStrokeStyle(null, "black", new double?(1.0), null, null);
            }
            return this._style;
        }
    }
}
