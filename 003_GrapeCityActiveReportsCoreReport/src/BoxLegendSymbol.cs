/*
 * Draws a legend symbol. When the symbol flag is set, drawing goes through the base LegendSymbol
 * rendering. Otherwise it draws a square whose side is the shorter side of the target rectangle,
 * styled by the symbol style builder.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class BoxLegendSymbol : LegendSymbol
    {
        private readonly bool _isSymbolShown;

        public BoxLegendSymbol(bool showSymbol = false,
            ILegendSymbolColorBuilder colorBuilder = null,
            ILegendSymbolStyleBuilder2 styleBuilder = null) : base(colorBuilder, styleBuilder)
        {
            _isSymbolShown = showSymbol;
        }

        public override bool _showSymbol()
        {
            return _isSymbolShown;
        }

        public override void render(IRenderSurface mm,
            IRectangle rt,
            IRenderState mr)
        {
            // The side is the smaller dimension, so the square fits inside the rectangle; a 20 by
            // 12 rectangle gives 12.
            var symbolSize = rt.width < rt.height ? rt.width : rt.height;
            if (_showSymbol())
            {
                base.render(mm, rt, mr);
            }
            else
            {
                var style = symbolStyleBuilder._buildLegendSymbolStyle(this, mr, false);

                mm.beginTransform();

                StyleBuilder._applyStyle(mm, style);

                // The x value centres the square horizontally while its top edge stays on the
                // rectangle's top. With Left 0, right 20 and size 12, x is 10 - 6 = 4.
                mm.drawRect((rt.right + rt.Left) / 2 - symbolSize / 2, rt.Top, symbolSize, symbolSize, null, null);

                mm.restoreTransform();

                // Sets the surface stroke width back to 1 after the transform is restored.
                mm.strokeWidth = 1f;
            }
        }
    }
}
