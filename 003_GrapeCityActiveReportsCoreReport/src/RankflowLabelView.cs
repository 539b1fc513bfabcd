/*
 * Measures and lays out one rankflow text label. A fixed text width wins, capped by any max width.
 * Otherwise the text is measured in the available size and its width is derived from its height,
 * again capped. Layout measures first and then hands placement to the default label layout policy.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.ActiveReports.Core.Rendering;

    internal class RankflowLabelView : TextLabelBase<IRankflowSeriesView>
    {
        public RankflowLabelView(IRankflowSeriesView seriesView, string text, RankflowPlotConfig config) : base(seriesView, text, config)
        {
        }

        public override IMeasureInfo _measure(IRenderSurface surface, ISize size)
        {
            // The size is cloned so that narrowing the width does not change the caller's size
            // object.
            ISize available = size.clone();
            var width = textOption != null ? textOption.width : default(System.Nullable<double>);
            var maxWidth = textOption != null ? textOption.maxWidth : default(System.Nullable<double>);
            if (width != null)
            {
                if (maxWidth != null)
                {
                    available.width = MathHelper.smaller(width.Value, maxWidth.Value);
                }
                else
                {
                    available.width = width.Value;
                }

                // The base measure may report a narrower text width. Overwriting it keeps the
                // label at exactly the fixed width. Example: width 80 with max width 60 gives 60.
                var fixedMeasure = base._measure(surface, available);
                fixedMeasure.Size.width = available.width;
                return fixedMeasure;
            }

            if (maxWidth != null)
            {
                available.width = MathHelper.smaller(available.width, maxWidth.Value);
            }

            var measure = base._measure(surface, available);
            // The width depends on height, not on text length: width = factor × max(text height,
            // floor), with both numbers loaded from chart data. Short and long texts of the same
            // height therefore get the same width, before the max-width cap is applied.
            var labelWidth = ChartDataLoader.GetDoubleValue(16) * MathHelper.larger(measure.Size.height, ChartDataLoader.GetDoubleValue(87));
            if (maxWidth != null && labelWidth > maxWidth.Value)
            {
                labelWidth = maxWidth.Value;
            }

            measure.Size.width = labelWidth;
            return measure;
        }

        private IStyle2 defaultStyle;

        protected override IStyle2 _getDefaultStyle()
        {
            // The style is built once per view and cached. Later calls return the same object, so
            // changes made to it persist.
            if (defaultStyle == null)
            {
                defaultStyle = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
                defaultStyle.Fill = new ChartColor("#929497");
                defaultStyle.textFill = "#ffffff";
            }

            return defaultStyle;
        }

        public override void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            // Measuring runs first so the layout policy works from an up-to-date size.
            _measure(surface, new RegionSize(bounds.width, bounds.height));
            RankflowLabelLayoutPolicy._defaultLayoutPolicy._layoutRankflowLableView(surface, bounds, state, this, new RegionSize(bounds.width, bounds.height));
        }
    }
}
