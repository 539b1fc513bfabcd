/*
 * Draws a stock-series legend symbol as a horizontal line of width 1 in the symbol's style, and
 * folds the related series style into the symbol's data-point options whenever the symbol changes.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendSymbolRenderer : LegendSymbol
  {
    public LegendSymbolRenderer()
      : base(LegendSymbolColorBuilder._defaultLegendSymbolColorBuilder(), LegendSymbolStyleBuilder2._stockLegendSymbolStyleBuilder())
    {
    }

    protected override void OnSymbolChanged()
    {
      SeriesStyle seriesStyle = LegendTypeChecker._getRelativedSeriesViewStyle(this);
      if (seriesStyle != null)
      {
        // Skipped when no related series style is found, so there is nothing to merge.
        StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), seriesStyle);
      }
    }

    public override void render(IRenderSurface rendererCanvas, IRectangle legendSymbolBounds, IRenderState callContext)
    {

      rendererCanvas.beginTransform();


      IStyle2 style = null;
      style = symbolStyleBuilder._buildLegendSymbolStyle(this, callContext, false);
      StyleBuilder._applyStyle(rendererCanvas, style);


      // Set after the style is applied, so width 1 wins over any width the style set.
      rendererCanvas.strokeWidth = 1;
      // The line runs through the vertical middle: bounds with Top 10 and height 8 give y = 14,
      // drawn from Left to right.
      rendererCanvas.drawLine(legendSymbolBounds.Left, legendSymbolBounds.Top + legendSymbolBounds.height / 2, legendSymbolBounds.right, legendSymbolBounds.Top + legendSymbolBounds.height / 2, null, null);

      rendererCanvas.restoreTransform();


    }
  }
}
