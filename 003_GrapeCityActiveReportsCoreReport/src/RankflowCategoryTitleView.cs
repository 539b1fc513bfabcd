/*
 * Measures and lays out one category label of a rankflow plot, applying the text option's fixed
 * height and maximum width, then hands the resulting rectangle and size to the shared rankflow
 * label layout policy.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RankflowCategoryTitleView : TextLabelBase<IRankflowPlotView>
  {
    public RankflowCategoryTitleView(IRankflowPlotView plotView, string text, RankflowPlotConfig option) : base(plotView, text, option)
    {
    }

    public override IMeasureInfo _measure(IRenderSurface ctx, ISize sz)
    {
      ISize cloneSize = sz.clone();
      double? height = textOption?.height;
      double? maxWidth = textOption?.maxWidth;
      if (height != null)
      {
        cloneSize.height = height.Value;
      }
      if (maxWidth != null)
      {
        cloneSize.width = MathHelper.smaller(cloneSize.width, maxWidth.Value);
      }
      // Example: for sz 300×50 with height 20 and maxWidth 120, the base measures the text within
      // 120×20.
      var resMeasure = base._measure(ctx, cloneSize);
      // The fixed height is applied again to the result because the base measure may report a
      // different height.
      if (height != null)
      {
        resMeasure.Size.height = height.Value;
      }
      return resMeasure;
    }

    public override void _layout(IRenderSurface ctx, IRectangle rect, IRenderState param)
    {
      double? maxWidth = textOption?.maxWidth;
      double maxWitdthValue = MathHelper.smaller(rect.width, maxWidth != null ? maxWidth.Value : ChartDataLoader.GetDoubleValue(39));
      ISize sz = _measure(ctx, new RegionSize(maxWitdthValue, ChartDataLoader.GetDoubleValue(39))).Size;
      // A narrower label is widened to the full limit, so rect width 200 with maxWidth 120 gives
      // 120 even if the text measures 80.
      if (sz.width < maxWitdthValue)
      {
        sz.width = maxWitdthValue;
      }
      var newRect = new Rectangle(rect.Left, rect.Top, rect.width, sz.height);
      RankflowLabelLayoutPolicy._defaultLayoutPolicy._layoutRankflowLableView(ctx, newRect, param, this, sz);
    }
  }
}
