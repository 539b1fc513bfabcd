/*
 * Always draws a square whose side is the shorter side of the rectangle. The square is centred
 * horizontally and aligned to the top, styled by the symbol style builder, and the stroke width is
 * reset to 1 afterwards.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class PlainLegendSymbol : LegendSymbol
    {
        public PlainLegendSymbol(ILegendSymbolColorBuilder colorBuilder = null,
            ILegendSymbolStyleBuilder2 styleBuilder = null) : base(colorBuilder, styleBuilder)
        {
        }

        public override void render(IRenderSurface mm,
            IRectangle rt,
            IRenderState mr)
        {
            var symbolSize = rt.width < rt.height ? rt.width : rt.height;

            mm.beginTransform();

            var style = symbolStyleBuilder._buildLegendSymbolStyle(this, mr, false);

            StyleBuilder._applyStyle(mm, style);

            // For a 30 by 10 rectangle with Left 0, x is 15 - 5 = 10 and the side is 10.
            mm.drawRect((rt.right + rt.Left) / 2 - symbolSize / 2, rt.Top, symbolSize, symbolSize, null, null);

            mm.restoreTransform();

            mm.strokeWidth = 1f;
        }
    }
}
