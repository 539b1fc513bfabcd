/*
 * Draws a horizontal line through the middle of the legend rectangle, then the base symbol on top
 * when the symbol flag is set. A linear or radial gradient stroke is drawn as a filled bar one
 * stroke width thick instead of a stroked line. For series legends, a symbol change combines the
 * related series view's style into the symbol's data-point option.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LineLegendSymbol : LegendSymbol
    {
        private readonly bool _isSymbolShown;

        public LineLegendSymbol(bool showSymbol = false,
            ILegendSymbolColorBuilder colorBuilder = null,
            ILegendSymbolStyleBuilder2 styleBuilder = null) : base(colorBuilder, styleBuilder)
        {
            _isSymbolShown = showSymbol;
        }

        public override bool _showSymbol()
        {
            return _isSymbolShown;
        }

        protected override void OnSymbolChanged()
        {
            if (LegendTypeChecker._isType(_legendItemView().Data._legend, GrapeCity.DataVisualization.Options.LegendType.Series))
            {
                // A null series style leaves the data-point option unchanged.
                var s = LegendTypeChecker._getRelativedSeriesViewStyle(this);
                if (s != null)
                {
                    StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), s);
                }
            }
        }

        public override void render(IRenderSurface mm,
            IRectangle rt,
            IRenderState mr)
        {
            var style = symbolStyleBuilder._buildLegendSymbolStyle(this, mr, false);

            mm.beginTransform();

            // Width 1 is set before the style is applied, so a style that sets a width replaces
            // it.
            mm.strokeWidth = 1f;

            StyleBuilder._applyStyle(mm, style);

            IColor sty = mm.stroke;
            if (sty is LinearGradient)
            {
                _drawContinuousLegendLineSymbol(mm, rt.Left, rt.Top + rt.height / 2, rt.width);
            }
            else
            {
                if (sty is RadialGradient)
                {
                    _drawContinuousLegendLineSymbol(mm, rt.Left, rt.Top + rt.height / 2, rt.width);
                }
                else
                {
                    mm.drawLine(rt.Left, rt.Top + rt.height / 2, rt.right, rt.Top + rt.height / 2, null, null);
                }
            }

            mm.restoreTransform();

            // The symbol is drawn after the line, so it sits on top of it.
            if (_showSymbol())
            {
                base.render(mm, rt, mr);
            }
        }

        private void _drawContinuousLegendLineSymbol(IRenderSurface mm,
            double x,
            double y,
            double width)
        {
            var osw = mm.strokeWidth;
            // No bar is drawn when the stroke width is null or not positive.
            if (osw != null && osw > 0)
            {
                mm.beginTransform();

                // Stroke width 0 and fill copied from the stroke make the gradient paint only the
                // bar's interior.
                mm.strokeWidth = 0.0d;

                mm.fill = mm.stroke;

                // The bar is centred on y; with y 10 and stroke width 2 it spans 9 to 11.
                mm.drawRect(x, y - (double)osw/2, width, (double)osw, null, null);

                mm.restoreTransform();
            }
        }
    }
}
