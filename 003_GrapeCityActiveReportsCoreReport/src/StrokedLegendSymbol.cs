/*
 * Draws a legend symbol as a stroked, optionally filled rectangle whose stroke width, dash pattern
 * and colors come from the constructor. The constructor stores these values and turns them into an
 * annotation style, leaving a style value unset when its argument is null. Each render clamps the
 * stroke width against the cell height and writes it back into that style. It then builds the
 * final legend style from the symbol and draws the rectangle between saving and restoring the
 * transform.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StrokedLegendSymbol : LegendSymbol, IAnnotationStyleHolder, ILegendSymbol
    {
        #region props
        public IStyle2 _annotationStyle { get; private set; }

        private double strokeWidth;
        private readonly string strokeDasharray;
        private readonly IColor stroke;
        private readonly IColor fill;
        #endregion

        /// <summary>
        /// A null stroke width falls back to 1.
        /// </summary>
        public StrokedLegendSymbol(double? strokeWidth, string strokeDasharray, IColor stroke, IColor fill)
            : base(null, OverlayLegendStyleBuilder._overlayLegendSymbolStyleBuilder())
        {
            this.strokeWidth = 1;
            if (strokeWidth != null)
            {
                this.strokeWidth = (double)strokeWidth;
            }

            this.strokeDasharray = strokeDasharray;
            this.stroke = stroke;
            this.fill = fill;
            _annotationStyle = this.initProp();
        }

        /// <summary>
        /// Starts from a style with no fill or stroke and sets only the values that were given; the
        /// stroke width is always set.
        /// </summary>
        private IStyle2 initProp()
        {
            var style = StyleBuilder._buildStyle(fillOpacity: null, fill: null, strokeOpacity: null, stroke: null);
            if (this.fill != null)
            {
                style.Fill = this.fill;
            }

            if (this.stroke != null)
            {
                style.stroke = this.stroke;
            }

            if (this.strokeDasharray != null)
            {
                style.strokeDasharray = this.strokeDasharray;
            }

            style.strokeWidth = this.strokeWidth;
            return style;
        }

        public override void render(IRenderSurface svgPath, IRectangle size, IRenderState context)
        {
            svgPath.beginTransform();

            // Keeps the stroke at most 48% of the cell height: with height 20 and width 12 the
            // result is 9.6, and the field keeps the smaller value for later calls.
            this.strokeWidth = Math.Min(size.height * 0.48D, this.strokeWidth);
            _annotationStyle.strokeWidth = this.strokeWidth;

            // Receives this symbol, whose style already carries the clamped width.
            var actualStyle = symbolStyleBuilder._buildLegendSymbolStyle(this, context, true);
            StyleBuilder._applyStyle(svgPath, actualStyle);
            // A 50 by 20 cell gives a 36 by 7.6 rectangle, positioned 25 from the left edge and
            // 11.2 from the top.
            svgPath.drawRect(
                size.Left + size.width * 0.5D,
                size.Top + size.height * 0.56D,
                size.width * 0.72D,
                size.height * 0.38D,
                null, null);

            svgPath.restoreTransform();
        }
    }
}
