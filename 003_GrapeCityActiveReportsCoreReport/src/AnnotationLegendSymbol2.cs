/*
 * Draws the legend symbol for a chart annotation from its own stroke and fill settings. The
 * constructor collects the width, dash pattern and colours into one annotation style. The base
 * class gets the shared overlay style builder, which reads that style through
 * IAnnotationStyleHolder. Rendering sizes a circle from the bounds, limits the stroke width to
 * that size, writes the width back into the annotation style, and draws one ellipse at the centre
 * between a saved and a restored transform.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationLegendSymbol2 : LegendSymbol, IAnnotationStyleHolder, ILegendSymbol
    {
        private double strokeWidth;
        private readonly string strokeDasharray;
        private readonly IColor stroke;
        private readonly IColor fill;
        private IStyle2 annotationStyle;
        public IStyle2 _annotationStyle
        {
            get
            {
                return annotationStyle;
            }
            private set
            {
                annotationStyle = value;
            }
        }
        public AnnotationLegendSymbol2(double? width, string dasharray, IColor strokeColor, IColor fillColor) : base(null, OverlayLegendStyleBuilder._overlayLegendSymbolStyleBuilder())
        {
            // The stroke width starts from a default value supplied by the loader and is replaced
            // only when a width is passed in.
            strokeWidth = ChartDataLoader.GetDoubleValue(1);
            if (width.HasValue)
            {
                strokeWidth = width.Value;
            }
            strokeDasharray = dasharray;
            stroke = strokeColor;
            fill = fillColor;
            // The style is built once here, and render later changes only its strokeWidth.
            _annotationStyle = BuildAnnotationStyle();
        }
        private IStyle2 BuildAnnotationStyle()
        {
            // Starts from an empty style so that only the settings that are not null override it;
            // the stroke width is set in every case.
            IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            if (fill != null)
            {
                style.Fill = fill;
            }
            if (stroke != null)
            {
                style.stroke = stroke;
            }
            if (strokeDasharray != null)
            {
                style.strokeDasharray = strokeDasharray;
            }
            style.strokeWidth = strokeWidth;
            return style;
        }
        public override void render(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            double size;
            IStyle2 style;
            // Pairs with restoreTransform at the end, so the surface state saved here comes back
            // after the symbol is drawn.
            surface.beginTransform();
            size = MathHelper.smaller((bounds.width / ChartDataLoader.GetDoubleValue(16)), (bounds.height / ChartDataLoader.GetDoubleValue(16)));
            // The stroke width can only shrink here, and because the field is overwritten, each
            // render call limits the width from the result of the previous call.
            strokeWidth = MathHelper.smaller(size * ChartDataLoader.GetDoubleValue(98), strokeWidth);
            style = symbolStyleBuilder._buildLegendSymbolStyle(this, state, ChartDataLoader.GetIntValue(0) != 0);
            _annotationStyle.strokeWidth = strokeWidth;
            StyleBuilder._applyStyle(surface, style);
            surface.drawEllipse(bounds.center.x, bounds.center.y, size, size, null, null);
            size -= size * ChartDataLoader.GetDoubleValue(56);
            surface.restoreTransform();
        }
    }
}
