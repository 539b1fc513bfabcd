/*
 * Sizes the symbol for one legend item from the font size and the symbol options. Item spacing and
 * symbol settings are read from the owning view, which must be an SjsLegendView; the `as` casts
 * give null for any other view type.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendSymbolView : LegendItemModel2
    {
        public LegendSymbolView(ILegendView legendView, ILegendItemData data) : base(legendView, data)
        {
        }

        protected override double GetItemSpace()
        {
            return (_getLegendView() as SjsLegendView)._itemSpace();
        }

        protected override ISize MeasureSymbolSize(IRenderSurface surface, ISize available)
        {
            double fontSize;
            // Styles are applied inside a begin/restore transform pair, so reading the font size
            // leaves the surface's state as it was.
            surface.beginTransform();
            ApplyStyles(surface);
            fontSize = DoubleHelper.parseFloat(surface.fontSize);
            if (DoubleHelper.isNaN(fontSize))
            {
                // An unparsable font size falls back to a loaded default, the same value
                // SjsLegendView._getFontSize uses.
                fontSize = ChartDataLoader.GetDoubleValue(87);
            }
            surface.restoreTransform();
            ILegendSymbol symbol = Data._getSymbol();
            double? shapeSize = Data.Size;
            // When the item carries its own size and the symbol is shown, the symbol measures
            // itself and the option sizes below are ignored.
            if (shapeSize.HasValue
                && symbol._showSymbol())
            {
                return symbol._measureSymbolSize(surface, Data.Size.Value);
            }
            ISymbolSize symbolSize = (_getLegendView() as SjsLegendView)._sjsOption().symbolSize;
            double symbolWidth = ChartDataLoader.GetDoubleValue(89);
            // Default height scales with font size. Example: font 12 times factor f gives 12f.
            double symbolHeight = fontSize * ChartDataLoader.GetDoubleValue(29);
            if (symbolSize != null)
            {
                if (symbolSize.height != null)
                {
                    symbolHeight = symbolSize.height.Value;
                }

                if (symbolSize.width != null)
                {
                    // A configured width is never narrower than the height. Example: width 5 and
                    // height 10 give width 10.
                    symbolWidth = MathHelper.larger(symbolSize.width.Value, symbolHeight);
                }
            }
            // Line-like symbols get a width-by-height box; all other symbols get a square whose
            // side is the height.
            if (symbol is CartesianLineLegendSymbol || symbol is LineLegendSymbol || symbol is AnnotationLegendSymbol)
            {
                return new RegionSize(symbolWidth, symbolHeight);
            }
            else
            {
                return new RegionSize(symbolHeight, symbolHeight);
            }
        }
    }
}
